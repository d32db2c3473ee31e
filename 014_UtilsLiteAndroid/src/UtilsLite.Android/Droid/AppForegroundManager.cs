using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;

namespace UtilsLite.Droid
{
    /// <summary>
    /// Follows the activities of the app (through the activity lifecycle callbacks of the application, and the
    /// NotifyStarted/NotifyStopped calls of the activities) to tell when the app comes to the foreground (its first
    /// activity started) and goes to the background (its last started activity stopped).
    /// </summary>
    public abstract class AppForegroundManager : Java.Lang.Object, Application.IActivityLifecycleCallbacks
    {
        #region Fields

        private readonly object m_locker = new object();
        private readonly HashSet<Activity> m_startedActivities = new HashSet<Activity>();
        private Activity m_currentActivity;
        private bool m_isForegroundApp;

        #endregion

        protected AppForegroundManager()
        {
            var application = Application.Context as Application;
            if (application != null)
            {
                application.RegisterActivityLifecycleCallbacks(this);
            }
        }

        #region Events and state

        /// <summary>Raised when the first activity of the app starts.</summary>
        public event EventHandler BroughtToForeground;

        /// <summary>Raised when the last started activity of the app stops.</summary>
        public event EventHandler SentToBackground;

        /// <summary>The activity started or resumed last, while the app is in the foreground; otherwise null.</summary>
        public Activity CurrentActivity
        {
            get
            {
                lock (m_locker)
                {
                    return m_currentActivity;
                }
            }
        }

        /// <summary>Whether an activity of the app is started.</summary>
        public bool IsForegroundApp
        {
            get
            {
                lock (m_locker)
                {
                    return m_isForegroundApp;
                }
            }
        }

        #endregion

        #region Notifications

        /// <summary>The activity started (from its OnStart); a second call for the same activity changes nothing.</summary>
        public void NotifyStarted(Activity activity)
        {
            bool broughtToForeground;
            lock (m_locker)
            {
                m_startedActivities.Add(activity);
                m_currentActivity = activity;
                broughtToForeground = !m_isForegroundApp;
                m_isForegroundApp = true;
            }

            if (broughtToForeground)
            {
                _OnForeground(activity);
                BroughtToForeground?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The activity stopped (from its OnStop); a second call for the same activity changes nothing.</summary>
        public void NotifyStopped(Activity activity)
        {
            bool sentToBackground;
            lock (m_locker)
            {
                if (!m_startedActivities.Remove(activity))
                {
                    return;
                }

                sentToBackground = m_startedActivities.Count == 0;
                if (sentToBackground)
                {
                    m_isForegroundApp = false;
                    m_currentActivity = null;
                }
            }

            if (sentToBackground)
            {
                _OnBackground(activity);
                SentToBackground?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Overridables

        /// <summary>The app came to the foreground with this activity.</summary>
        protected abstract void _OnForeground(Activity activity);

        /// <summary>The app went to the background when this activity stopped.</summary>
        protected abstract void _OnBackground(Activity activity);

        #endregion

        #region Application.IActivityLifecycleCallbacks

        void Application.IActivityLifecycleCallbacks.OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }

        void Application.IActivityLifecycleCallbacks.OnActivityStarted(Activity activity)
        {
            NotifyStarted(activity);
        }

        void Application.IActivityLifecycleCallbacks.OnActivityResumed(Activity activity)
        {
            lock (m_locker)
            {
                if (m_startedActivities.Contains(activity))
                {
                    m_currentActivity = activity;
                }
            }
        }

        void Application.IActivityLifecycleCallbacks.OnActivityPaused(Activity activity)
        {
        }

        void Application.IActivityLifecycleCallbacks.OnActivityStopped(Activity activity)
        {
            NotifyStopped(activity);
        }

        void Application.IActivityLifecycleCallbacks.OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        void Application.IActivityLifecycleCallbacks.OnActivityDestroyed(Activity activity)
        {
        }

        #endregion
    }
}
