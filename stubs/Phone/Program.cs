// A stand-in for the phone: does the phone's part in starting QuanoLin Mobile (creates MyApplication, calls OnCreate, starts
// the MainLauncher activity on the UI thread), then reads commands, one a line, from stdin and prints the screen after each.
// Usage: dotnet run --project stubs/Phone -- <data folder>   (database, logs and preferences live under that folder)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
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

            Host.PackageName = MyApplication.AppId;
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
            var numbers = _Numbers(parts.Length > 1 ? parts[1] : string.Empty);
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
                case "touch":
                    _Finger(screen, parts[0], numbers.Length == 2 ? numbers : new[] { 50.0, 50.0 }, 0);
                    return;
                case "longtap":
                    _Finger(screen, parts[0], new[] { 50.0, 50.0 }, k_longPressMillis);
                    return;
                case "drag":
                    _Finger(screen, parts[0], numbers.Length == 4 ? numbers : throw new ArgumentException("drag <id> <x1> <y1> <x2> <y2>"), 0);
                    return;
                case "link":
                    Host.UiThread.Invoke(() => _FollowLink((TextView)screen.Find(parts[0]), n));
                    return;
                case "wifi":
                    Host.UiThread.Invoke(() => Host.JoinWifi(arg));
                    return;
                case "map":
                    bool hold = arg != null && arg.EndsWith(" hold", StringComparison.Ordinal);
                    var place = _Numbers(hold ? arg.Substring(0, arg.Length - 5) : arg);
                    Host.UiThread.Invoke(() => _TapMap(place.Length == 2 ? new LatLng(place[0], place[1]) : throw new ArgumentException("map <latitude> <longitude> [hold]"), hold));
                    return;
                case "push":
                    // the cloud sends a message as it does: the message's JSON in Base64, in the data field Base64Message
                    PushService.Deliver(new Dictionary<string, string> { { "Base64Message", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(arg)) } });
                    return;
                case "notification":
                    Host.TapNotification(int.Parse(arg));
                    return;
                case "locale":
                    Host.ChangeLocale(arg);
                    return;
                case "home":
                    Host.Home();
                    return;
                case "resume":
                    Host.Resume();
                    return;
                default:
                    throw new ArgumentException("Unknown command " + words[0] +
                        " (screen, tap <id|text>, type <id> <text>, check <id>, select <id> <pos>, item <id> <pos>, page <n>, dialog <button>," +
                        " touch <id> [x y], longtap <id>, drag <id> <x1> <y1> <x2> <y2>, link <id> <n>, wifi <ssid>, map <lat> <lon> [hold], back, wait <ms>, quit," +
                        " push <json>, notification <n>, locale <tag>, home, resume)");
            }
        }

        /// <summary>The numbers of the words (with a decimal point), or none when a word is not one.</summary>
        private static double[] _Numbers(string text)
        {
            var words = (text ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var numbers = new double[words.Length];
            for (int i = 0; i < words.Length; i++)
            {
                if (!double.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                {
                    return new double[0];
                }
            }
            return numbers;
        }

        #region Gestures
        /// <summary>How long the finger stays down for a long tap: past Android's long press timeout (500 ms).</summary>
        private const int k_longPressMillis = 800;

        /// <summary>
        /// A finger on the view of that id name, at points given in percent of its width and height (50 50 is its centre): down at the first,
        /// moving in steps to the last if there are two (over 300 ms), then up, after holding it that long. As Android hands a
        /// touch up the tree, the finger down goes to the view and then to its parents until one takes it; the rest goes there.
        /// </summary>
        private static void _Finger(Screen screen, string idName, double[] points, int holdMillis)
        {
            const int steps = 10;
            const int stepMillis = 30;
            View touched = null;
            long downTime = Environment.TickCount64;
            float x0 = 0, y0 = 0, x1 = 0, y1 = 0;
            Host.UiThread.Invoke(() =>
            {
                var view = screen.Find(idName);
                x0 = (float)(points[0] * view.Width / 100);
                y0 = (float)(points[1] * view.Height / 100);
                x1 = points.Length > 2 ? (float)(points[2] * view.Width / 100) : x0;
                y1 = points.Length > 2 ? (float)(points[3] * view.Height / 100) : y0;
                var down = MotionEvent.Obtain(downTime, downTime, MotionEventActions.Down, x0, y0, 0);
                for (var v = view; v != null && touched == null; v = v.Parent as View)
                {
                    touched = v.DispatchTouchEvent(down) ? v : null;
                }
            });
            if (touched == null)
            {
                return;
            }
            System.Threading.Thread.Sleep(holdMillis);
            Host.UiThread.Invoke(() =>
            {
                long time = downTime + holdMillis;
                for (int i = 1; points.Length > 2 && i <= steps; i++)
                {
                    time += stepMillis;
                    touched.DispatchTouchEvent(MotionEvent.Obtain(downTime, time, MotionEventActions.Move, x0 + (x1 - x0) * i / steps, y0 + (y1 - y0) * i / steps, 0));
                }
                touched.DispatchTouchEvent(MotionEvent.Obtain(downTime, time, MotionEventActions.Up, x1, y1, 0));
            });
        }

        /// <summary>A tap on the n-th link (1 the first) of a text view whose links are tappable (LinkMovementMethod).</summary>
        private static void _FollowLink(TextView view, int n)
        {
            if (!(view.MovementMethod is LinkMovementMethod))
            {
                throw new ArgumentException("The text of that view has no tappable links");
            }
            var links = (view.TextFormatted as ISpanned)?.GetSpans(0, view.Text.Length, Java.Lang.Class.FromType(typeof(ClickableSpan))) ?? new Java.Lang.Object[0];
            if (n < 1 || n > links.Length)
            {
                throw new ArgumentException("The text has " + links.Length + " link(s): link <id> 1 to " + links.Length);
            }
            ((ClickableSpan)links[n - 1]).OnClick(view);
        }

        /// <summary>A tap (or a finger held) on the map of the screen (the map fragment of the activity or of one of its fragments) at that place.</summary>
        private static void _TapMap(LatLng point, bool hold)
        {
            var activity = Host.CurrentActivity as FragmentActivity ?? throw new ArgumentException("No map on the screen");
            var fragments = new Stack<Fragment>(activity.SupportFragmentManager.Fragments);
            while (fragments.Count > 0)
            {
                var fragment = fragments.Pop();
                if (fragment is SupportMapFragment map)
                {
                    map.GetMapAsync(new MapTap(point, hold));
                    return;
                }
                foreach (var child in fragment.ChildFragmentManager.Fragments)
                {
                    fragments.Push(child);
                }
            }
            throw new ArgumentException("No map on the screen");
        }

        private sealed class MapTap : Java.Lang.Object, IOnMapReadyCallback
        {
            private readonly LatLng m_point;
            private readonly bool m_hold;

            public MapTap(LatLng point, bool hold)
            {
                m_point = point;
                m_hold = hold;
            }

            public void OnMapReady(GoogleMap googleMap)
            {
                if (m_hold)
                {
                    googleMap.PerformMapLongClick(m_point);
                }
                else
                {
                    googleMap.PerformMapClick(m_point);
                }
            }
        }
        #endregion
    }
}
