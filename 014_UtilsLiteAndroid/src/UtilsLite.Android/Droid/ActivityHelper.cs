using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace UtilsLite.Droid
{
    /// <summary>
    /// Helpers of activities: work on the UI thread, activities started for a result handled by a delegate.
    /// </summary>
    public static class ActivityHelper
    {
        #region UI thread

        /// <summary>
        /// Runs the action at once when called on the UI thread, otherwise posts it to the UI thread of the activity.
        /// </summary>
        public static void RunOnUiThreadIfRequired(this Activity activity, Action action)
        {
            if (Looper.MyLooper() == Looper.MainLooper)
            {
                action();
                return;
            }

            activity.RunOnUiThread(action);
        }

        #endregion

        #region Start for result

        /// <summary>
        /// Starts the activity of type <typeparamref name="TActivity"/>; its result goes to the action
        /// (through <see cref="ActivityResultHandlerRegistry.TryHandle"/>, called by the caller's OnActivityResult).
        /// </summary>
        public static void MyStartActivityForResult<TActivity>(this Activity activity, Action<Result, Intent, Activity> action) where TActivity : Activity
        {
            MyStartActivityForResult(activity, new Intent(activity, typeof(TActivity)), action);
        }

        /// <summary>
        /// Starts the activity of the intent; its result goes to the action
        /// (through <see cref="ActivityResultHandlerRegistry.TryHandle"/>, called by the caller's OnActivityResult),
        /// with an intent that carries the request's extras and the result's.
        /// </summary>
        public static void MyStartActivityForResult(this Activity activity, Intent intent, Action<Result, Intent, Activity> action)
        {
            var handler = new DelegateActivityResultHandler(intent, action);
            var requestCode = ActivityResultHandlerRegistry.Register(handler);
            activity.StartActivityForResult(handler.InputIntent, requestCode);
        }

        private class DelegateActivityResultHandler : IActivityResultHandler
        {
            private readonly Intent m_inputIntent;
            private readonly Action<Result, Intent, Activity> m_action;

            public DelegateActivityResultHandler(Intent inputIntent, Action<Result, Intent, Activity> action)
            {
                m_inputIntent = inputIntent;
                m_action = action;
            }

            /// <summary>The action gets the result's intent (a new one when the activity set none) with the request's extras under the result's.</summary>
            public void Handle(Result resultCode, Intent data, Activity activity)
            {
                var extras = m_inputIntent.Extras ?? new Bundle();
                if (data?.Extras != null)
                {
                    extras.PutAll(data.Extras);
                }
                m_action(resultCode, (data ?? new Intent()).PutExtras(extras), activity);
            }

            public Intent InputIntent
            {
                get { return m_inputIntent; }
            }
        }

        #endregion
    }
}
