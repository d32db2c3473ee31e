// Stand-in for the Android activity manager: the task's back stack, starting and finishing activities (an intent without a
// class by the app's intent filters), results, and the lifecycle calls (OnCreate, OnStart, OnResume, OnPause, OnStop,
// OnDestroy) in the order a phone makes them, a translucent activity leaving the one below visible.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace QuanoLin.AndroidStandIn
{
    /// <summary>Where an activity or fragment is in its lifecycle.</summary>
    internal enum LifecycleState
    {
        Initial = 0,
        Created = 1,
        Started = 2,
        Resumed = 3,
    }

    internal static class ActivityStack
    {
        private static readonly List<Activity> ms_stack = new List<Activity>();

        public static IReadOnlyList<Activity> Activities
        {
            get { return ms_stack.ToArray(); }
        }

        public static Activity Top
        {
            get { return ms_stack.Count == 0 ? null : ms_stack[ms_stack.Count - 1]; }
        }

        /// <summary>The intent of the other app of the phone that is on screen over the app, or null.</summary>
        public static Intent OtherApp { get; private set; }

        /// <summary>Whether the phone's home screen is on screen (the home key) and the app in the background.</summary>
        public static bool AtHome { get; private set; }

        /// <summary>The back key in the other app on screen: it closes and the app's activity on top comes back.</summary>
        public static void LeaveOtherApp()
        {
            OtherApp = null;
            _ComeBack();
        }

        /// <summary>The home key: the home screen comes over the app, whose activity on top pauses and whose activities stop.</summary>
        public static void Home()
        {
            AtHome = true;
            if (Top != null)
            {
                _Pause(Top);
            }
            foreach (var activity in ms_stack.ToArray())
            {
                _Stop(activity);
            }
        }

        /// <summary>The app picked again from the home screen (or the recent apps): its activity on top comes back.</summary>
        public static void Resume()
        {
            if (AtHome)
            {
                AtHome = false;
                _ComeBack();
            }
        }

        private static void _ComeBack()
        {
            if (Top != null && !Top.IsFinishing)
            {
                _StartVisible();
                Top.PerformResume();
            }
        }

        /// <summary>Starts the activity of the intent, on the UI thread after the caller's work (as startActivity does).</summary>
        public static void Start(Context from, Intent intent, int requestCode)
        {
            if (intent.ComponentType == null && intent.Action != null)
            {
                intent.ComponentType = _Resolve(intent);
            }
            if (intent.ComponentType == null && intent.Action != null)
            {
                // Another app of the phone (browser, WiFi settings...) handles it: it comes on screen over the app, which stops.
                Host.ExternalIntents.Add(intent);
                Host.UiThread.Post(() =>
                {
                    OtherApp = intent;
                    if (Top != null)
                    {
                        _Pause(Top);
                    }
                    foreach (var activity in ms_stack.ToArray())
                    {
                        _Stop(activity);
                    }
                });
                return;
            }
            if (intent.ComponentType == null || !typeof(Activity).IsAssignableFrom(intent.ComponentType))
            {
                throw new ActivityNotFoundException("No activity to handle an intent without a class");
            }
            var caller = requestCode >= 0 ? from as Activity : null;
            Host.UiThread.Post(() => _Launch(intent, caller, requestCode));
        }

        /// <summary>
        /// The app's activity that takes an intent without a class, as Android resolves it against the manifest's filters (here
        /// the [IntentFilter] attributes): one with the intent's action, the default category and every category of the intent,
        /// and the scheme of the intent's data (or no scheme when it has no data). Null when the app has none.
        /// </summary>
        private static Type _Resolve(Intent intent)
        {
            var scheme = intent.Data?.Scheme;
            foreach (var type in Host.Application.GetType().Assembly.GetTypes())
            {
                if (!typeof(Activity).IsAssignableFrom(type) || type.GetCustomAttribute<ActivityAttribute>() == null)
                {
                    continue;
                }
                foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute>())
                {
                    var categories = filter.Categories ?? new string[0];
                    if (filter.Actions.Contains(intent.Action) && categories.Contains(Intent.CategoryDefault)
                        && intent.Categories.All(categories.Contains) && filter.DataScheme == scheme)
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        public static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
            {
                return;
            }
            activity.IsFinishing = true;
            Host.UiThread.Post(() => _Remove(activity));
        }

        private static void _Launch(Intent intent, Activity caller, int requestCode)
        {
            // An activity started while the app is in the background (from a notification...) brings its task to the front.
            AtHome = false;
            var flags = intent.Flags;
            var cleared = new List<Activity>();
            if ((flags & ActivityFlags.NewTask) != 0 && (flags & ActivityFlags.ClearTask) != 0)
            {
                // The task's activities finish: the top one pauses now, and they stop once the new one is on screen (as on Android).
                cleared.AddRange(ms_stack);
                cleared.ForEach(x => x.IsFinishing = true);
            }
            else if ((flags & ActivityFlags.ClearTop) != 0)
            {
                int index = ms_stack.FindLastIndex(x => x.GetType() == intent.ComponentType);
                if (index >= 0)
                {
                    _RemoveAbove(index);
                    if ((flags & ActivityFlags.SingleTop) != 0)
                    {
                        _NewIntent(ms_stack[index], intent);
                        return;
                    }
                    ms_stack[index].IsFinishing = true;
                    _Remove(ms_stack[index]);
                }
            }
            else if ((flags & ActivityFlags.SingleTop) != 0 && Top != null && Top.GetType() == intent.ComponentType)
            {
                _NewIntent(Top, intent);
                return;
            }

            var previous = Top;
            if (previous != null)
            {
                _Pause(previous);
            }

            var activity = (Activity)Activator.CreateInstance(intent.ComponentType, true);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            ms_stack.Add(activity);

            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                activity.PerformStart();
            }
            if (!activity.IsFinishing)
            {
                activity.PerformResume();
            }
            for (int i = cleared.Count - 1; i >= 0; i--)
            {
                _Remove(cleared[i]);
            }

            if (activity.IsFinishing)
            {
                // Finish() during creation: the removal it posted brings the previous activity back.
                return;
            }
            if (!_IsTranslucent(activity))
            {
                // The activities below are hidden now: stopped. Under a translucent one they stay visible, only paused.
                foreach (var below in ms_stack.ToArray())
                {
                    if (below != activity)
                    {
                        _Stop(below);
                    }
                }
            }
        }

        /// <summary>Whether the activity's theme lets the one below show through (Android's windowIsTranslucent; here a theme named Transparent or Translucent).</summary>
        private static bool _IsTranslucent(Activity activity)
        {
            var theme = activity.GetType().GetCustomAttribute<ActivityAttribute>()?.Theme ?? string.Empty;
            return theme.Contains("Transparent") || theme.Contains("Translucent");
        }

        /// <summary>The activity on top is visible again (started), and so is each one under a translucent activity.</summary>
        private static void _StartVisible()
        {
            for (int i = ms_stack.Count - 1; i >= 0; i--)
            {
                if (ms_stack[i].State < LifecycleState.Started)
                {
                    ms_stack[i].PerformStart();
                }
                if (!_IsTranslucent(ms_stack[i]))
                {
                    break;
                }
            }
        }

        /// <summary>Finishes at once every activity above that index, the top first.</summary>
        private static void _RemoveAbove(int index)
        {
            var above = ms_stack.GetRange(index + 1, ms_stack.Count - index - 1);
            foreach (var activity in above)
            {
                activity.IsFinishing = true;
            }
            for (int i = above.Count - 1; i >= 0; i--)
            {
                _Remove(above[i]);
            }
        }

        private static void _NewIntent(Activity activity, Intent intent)
        {
            bool resumed = activity.State == LifecycleState.Resumed;
            if (resumed)
            {
                activity.PerformPause();
            }
            activity.PerformNewIntent(intent);
            if (activity.State < LifecycleState.Started)
            {
                activity.PerformStart();
            }
            activity.PerformResume();
        }

        private static void _Remove(Activity activity)
        {
            int index = ms_stack.IndexOf(activity);
            if (index < 0)
            {
                return;
            }
            bool wasTop = index == ms_stack.Count - 1;
            ms_stack.RemoveAt(index);

            if (activity.State == LifecycleState.Resumed)
            {
                activity.PerformPause();
            }

            // The result comes to the caller after its OnStart and before its OnResume, as on Android.
            var next = wasTop && Top != null && !Top.IsFinishing ? Top : null;
            if (next != null)
            {
                _StartVisible();
            }
            if (activity.Caller != null && activity.Caller.State != LifecycleState.Initial)
            {
                activity.Caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
            if (next != null)
            {
                next.PerformResume();
            }

            if (activity.State == LifecycleState.Started)
            {
                activity.PerformStop();
            }
            if (activity.State == LifecycleState.Created)
            {
                activity.PerformDestroy();
            }
        }

        private static void _Pause(Activity activity)
        {
            if (activity.State == LifecycleState.Resumed)
            {
                activity.PerformPause();
            }
        }

        private static void _Stop(Activity activity)
        {
            if (activity.State == LifecycleState.Started)
            {
                activity.PerformSaveInstanceState(new Bundle());
                activity.PerformStop();
            }
        }
    }
}
