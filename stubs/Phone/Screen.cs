// A stand-in for the phone's screen: waits until the app has settled, then prints the activity on top with its views (id name,
// kind, text, state), the open dialog, and the toasts, notifications (numbered) and crashes that came since the last print; or
// the other app of the phone that an intent of the app opened over it, or the home screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using QuanoLin.AndroidStandIn;

namespace QuanoLin.Phone
{
    public sealed class Screen
    {
        private int m_toasts;
        private int m_notifications;
        private int m_crashes;
        private int m_downloads;

        /// <summary>Prints the screen once it has stayed the same for a while (the app's work runs on the UI thread and in tasks).</summary>
        public void Print()
        {
            string last = null;
            for (int same = 0, i = 0; same < 8 && i < 300; i++)
            {
                Host.UiThread.WaitIdle(10000);
                Thread.Sleep(150);
                string now = null;
                bool working = false;
                Host.UiThread.Invoke(() =>
                {
                    now = _Render() + Host.Toasts.Count + Host.Notifications.Count + Host.Downloads.Count + Host.Crashes.Count;
                    // A dialog with nothing to tap (a wait dialog) is the app at work: the screen settles when it goes.
                    working = Host.OpenDialogs.Any(d => !_Shown(new[] { d.Window.DecorView }).Any(_IsButton));
                });
                working &= i < 200;
                same = now == last && !working && Host.UiThread.WaitIdle(0) ? same + 1 : 0;
                last = now;
            }
            Host.UiThread.Invoke(() => last = _Render());
            Console.Write(last);
            Console.Write(_News());
        }

        /// <summary>
        /// The shown view with that id name (id#n: the n-th of that id, 1 the first), in the dialog on top, else in the activity;
        /// or the button with that text; or the clickable view around a text that shows it (a row of a list without id).
        /// </summary>
        public View Find(string idName)
        {
            var shown = _Shown(_Roots()).ToList();
            int hash = idName.LastIndexOf('#');
            if (hash > 0 && int.TryParse(idName.Substring(hash + 1), out var n))
            {
                return shown.Where(v => _IdName(v) == idName.Substring(0, hash)).ElementAtOrDefault(n - 1)
                    ?? throw new ArgumentException("No view " + idName + " on the screen");
            }
            return shown.FirstOrDefault(v => _IdName(v) == idName)
                ?? shown.FirstOrDefault(v => _IsButton(v) && string.Equals(((TextView)v).Text, idName, StringComparison.OrdinalIgnoreCase))
                ?? shown.Where(v => v is TextView t && string.Equals(t.Text, idName, StringComparison.OrdinalIgnoreCase)).Select(_ClickableAround).FirstOrDefault(v => v != null)
                ?? throw new ArgumentException("No view " + idName + " on the screen");
        }

        private static View _ClickableAround(View view)
        {
            for (var parent = view.Parent as View; parent != null; parent = parent.Parent as View)
            {
                if (parent.Clickable)
                {
                    return parent;
                }
            }
            return null;
        }

        /// <summary>A button of the dialog on top, by id name or by its text.</summary>
        public View FindInDialog(string button)
        {
            var dialog = Host.OpenDialogs.LastOrDefault() ?? throw new ArgumentException("No dialog is open");
            return _Shown(new[] { dialog.Window.DecorView })
                .FirstOrDefault(v => _IdName(v) == button || (_IsButton(v) && string.Equals(((TextView)v).Text, button, StringComparison.OrdinalIgnoreCase)))
                ?? throw new ArgumentException("The dialog has no button " + button);
        }

        public IEnumerable<View> All()
        {
            return _Shown(_Roots());
        }

        private static IEnumerable<View> _Roots()
        {
            if (Host.OtherApp != null || Host.AtHome)
            {
                yield break;
            }
            var dialog = Host.OpenDialogs.LastOrDefault();
            if (dialog != null)
            {
                yield return dialog.Window.DecorView;
            }
            if (Host.CurrentActivity != null)
            {
                yield return Host.CurrentActivity.Window.DecorView;
            }
        }

        private static IEnumerable<View> _Shown(IEnumerable<View> roots)
        {
            foreach (var root in roots)
            {
                var stack = new Stack<View>(new[] { root });
                while (stack.Count > 0)
                {
                    var view = stack.Pop();
                    if (view == null || view.Visibility != ViewStates.Visible)
                    {
                        continue;
                    }
                    yield return view;
                    foreach (var child in _Children(view).Reverse())
                    {
                        stack.Push(child);
                    }
                }
            }
        }

        private static bool _IsButton(View view)
        {
            return view is Button || (view is TextView && view.Clickable);
        }

        private static string _IdName(View view)
        {
            return view.Id == -1 ? null : Host.ResourceName("Id", view.Id);
        }

        private static string _Render()
        {
            var text = new StringBuilder();
            if (Host.OtherApp != null)
            {
                text.AppendLine("== other app: " + Host.OtherApp.Action + (Host.OtherApp.Data == null ? string.Empty : " " + Host.OtherApp.Data) + " (back returns) ==");
                // the WiFi settings list the networks a scan finds (wifi <ssid> joins one)
                foreach (var ssid in Host.OtherApp.Action == Android.Provider.Settings.ActionWifiSettings ? Host.ScanWifi() : new string[0])
                {
                    text.AppendLine("  " + ssid + (ssid == Host.ConnectedWifi ? " [connected]" : string.Empty));
                }
                return text.ToString();
            }
            if (Host.AtHome)
            {
                return text.AppendLine("== home screen (resume returns to the app) ==").ToString();
            }
            var activity = Host.CurrentActivity;
            text.AppendLine("== " + (activity == null ? "(no activity)" : activity.GetType().Name) + " ==");
            if (activity != null)
            {
                _Render(text, activity.Window.DecorView, 1);
            }
            foreach (var dialog in Host.OpenDialogs)
            {
                text.AppendLine("-- dialog " + dialog.GetType().Name + " --");
                _Render(text, dialog.Window.DecorView, 1);
            }
            return text.ToString();
        }

        private static void _Render(StringBuilder text, View view, int depth)
        {
            if (view == null || view.Visibility == ViewStates.Gone)
            {
                return;
            }
            var id = _IdName(view);
            var label = view is TextView t ? t.Text : null;
            var state = new List<string>();
            if (view.Visibility == ViewStates.Invisible)
            {
                state.Add("invisible");
            }
            if (!view.Enabled)
            {
                state.Add("disabled");
            }
            if (view is CompoundButton c)
            {
                state.Add(c.Checked ? "checked" : "unchecked");
            }
            if (view is AdapterView a)
            {
                state.Add("items " + a.Count + (a is Spinner ? ", selected " + a.SelectedItemPosition : string.Empty));
            }
            if (view.ToString() != view.GetType().FullName)
            {
                state.Add(view.ToString());
            }
            int links = view is TextView linked && linked.TextFormatted is ISpanned spanned
                ? spanned.GetSpans(0, linked.Text.Length, Java.Lang.Class.FromType(typeof(ClickableSpan))).Length : 0;
            if (links > 0)
            {
                state.Add("links " + links);
            }
            if (view is ViewPager p)
            {
                state.Add("page " + p.CurrentItem);
            }
            if (string.IsNullOrEmpty(label) && view is TextView hinted && !string.IsNullOrEmpty(hinted.Hint))
            {
                state.Add("hint \"" + hinted.Hint + "\"");
            }
            bool shown = id != null || !string.IsNullOrEmpty(label);
            if (shown)
            {
                text.Append(new string(' ', depth * 2)).Append(id ?? "-").Append(' ').Append(view.GetType().Name);
                if (label != null)
                {
                    text.Append(" \"").Append(label.Replace("\n", "\\n")).Append('"');
                }
                if (state.Count > 0)
                {
                    text.Append(" [").Append(string.Join(", ", state)).Append(']');
                }
                text.AppendLine();
            }
            if (view.Visibility == ViewStates.Invisible)
            {
                return;
            }
            foreach (var child in _Children(view))
            {
                _Render(text, child, shown ? depth + 1 : depth);
            }
        }

        /// <summary>The views shown in that one: of a view pager, only the current page (the fragment a FragmentPagerAdapter tags with it).</summary>
        private static IEnumerable<View> _Children(View view)
        {
            var group = view as ViewGroup;
            var children = Enumerable.Range(0, group == null ? 0 : group.ChildCount).Select(i => group.GetChildAt(i)).ToList();
            var pager = view as ViewPager;
            var activity = Host.CurrentActivity as FragmentActivity;
            var page = pager == null || activity == null ? null
                : activity.SupportFragmentManager.FindFragmentByTag("android:switcher:" + pager.Id + ":" + pager.CurrentItem)?.View;
            return page != null && children.Contains(page) ? new[] { page } : children;
        }

        private string _News()
        {
            var text = new StringBuilder();
            for (; m_toasts < Host.Toasts.Count; m_toasts++)
            {
                text.AppendLine("toast: " + Host.Toasts[m_toasts]);
            }
            for (; m_notifications < Host.Notifications.Count; m_notifications++)
            {
                var n = Host.Notifications[m_notifications];
                text.AppendLine("notification " + (m_notifications + 1) + ": " + n.Title + " | " + n.Text);
            }
            for (; m_downloads < Host.Downloads.Count; m_downloads++)
            {
                text.AppendLine("download: " + Host.Downloads[m_downloads]);
            }
            var crashes = Host.Crashes;
            for (; m_crashes < crashes.Count; m_crashes++)
            {
                text.AppendLine("crash: " + crashes[m_crashes]);
            }
            return text.ToString();
        }
    }
}
