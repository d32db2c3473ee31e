// A stand-in for the phone: does the phone's part in starting QuanoLin Mobile (creates MyApplication, calls OnCreate, starts
// the MainLauncher activity on the UI thread), then reads commands, one a line, from stdin and prints the screen after each.
// Usage: dotnet run --project stubs/Phone -- <data folder>   (database, logs and preferences live under that folder)
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Widget;
using QuanoLin.AndroidStandIn;
using QuanoLin.Mobile;

namespace QuanoLin.Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: dotnet run --project stubs/Phone -- <data folder>");
                return 2;
            }
            var dataFolder = Path.GetFullPath(args[0]);
            Host.DataFolder = dataFolder;
            // On a phone Environment.SpecialFolder.Personal is the app's files folder (AppPaths keeps the database and logs there);
            // .NET on Linux answers it with the XDG documents folder.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(dataFolder, "files")).FullName);

            Host.RegisterResources(typeof(Resource), Path.Combine(AppContext.BaseDirectory, "Resources"));
            var application = new MyApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            var launcher = typeof(MyApplication).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Host.Start(application, launcher);

            var screen = new Screen();
            screen.Print();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line.Trim());
                if (words[0] == "quit")
                {
                    break;
                }
                try
                {
                    _Do(screen, words);
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + (e.InnerException ?? e).Message);
                }
                screen.Print();
            }
            return 0;
        }

        private static void _Do(Screen screen, string[] words)
        {
            // tap, check and dialog take an id name or a button's text; type, select and item an id name and the rest
            string arg = words.Length > 1 ? words[1] : null;
            var parts = (arg ?? string.Empty).Split(' ', 2);
            int n = parts.Length > 1 && int.TryParse(parts[1], out var value) ? value : 0;
            switch (words[0])
            {
                case "screen":
                    return;
                case "wait":
                    System.Threading.Thread.Sleep(int.Parse(arg));
                    return;
                case "back":
                    Host.Back();
                    return;
                case "tap":
                case "check":
                    Host.UiThread.Invoke(() => screen.Find(arg).PerformClick());
                    return;
                case "type":
                    Host.UiThread.Invoke(() => ((TextView)screen.Find(parts[0])).Text = parts.Length > 1 ? parts[1] : string.Empty);
                    return;
                case "select":
                    Host.UiThread.Invoke(() => ((AdapterView)screen.Find(parts[0])).SetSelection(n));
                    return;
                case "item":
                    Host.UiThread.Invoke(() =>
                    {
                        var list = (AdapterView)screen.Find(parts[0]);
                        list.PerformItemClick(list.GetChildAt(n), n, n);
                    });
                    return;
                case "page":
                    Host.UiThread.Invoke(() => screen.All().OfType<ViewPager>().First().SetCurrentItem(int.Parse(arg), false));
                    return;
                case "dialog":
                    Host.UiThread.Invoke(() => screen.FindInDialog(arg).PerformClick());
                    return;
                default:
                    throw new ArgumentException("Unknown command " + words[0] +
                        " (screen, tap <id|text>, type <id> <text>, check <id>, select <id> <pos>, item <id> <pos>, page <n>, dialog <button>, back, wait <ms>, quit)");
            }
        }
    }
}
