// Stand-in for Android.App.Activity (Android platform): a screen. Its lifecycle is driven by the stand-in's activity
// stack (QuanoLin.AndroidStandIn.ActivityStack); its views come from the layout files through SetContentView.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using QuanoLin.AndroidStandIn;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    public class Activity : ContextThemeWrapper
    {
        private readonly Dictionary<int, Dialog> m_managedDialogs = new Dictionary<int, Dialog>();
        private Window m_window;

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #region State
        public Intent Intent { get; set; }

        public Application Application
        {
            get { return Host.Application; }
        }

        public bool IsFinishing { get; internal set; }

        internal LifecycleState State { get; private set; }

        internal Activity Caller { get; set; }

        internal int RequestCode { get; set; }

        internal Result ResultCode { get; private set; }

        internal Intent ResultData { get; private set; }
        #endregion

        #region Window and views
        public Window Window
        {
            get { return m_window ?? (m_window = new Window(this)); }
        }

        public IWindowManager WindowManager
        {
            get { return (IWindowManager)GetSystemService(WindowService); }
        }

        public virtual LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(this); }
        }

        public void SetContentView(int layoutResID)
        {
            Window.SetContentView(LayoutInflater, layoutResID);
        }

        public void SetContentView(View view)
        {
            Window.SetContentView(view);
        }

        public View FindViewById(int id)
        {
            return Window.DecorView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            return Window.RequestFeature(featureId);
        }

        /// <summary>
        /// This stub ignores both animations, while Android plays them on the next activity
        /// transition.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void RunOnUiThread(Action action)
        {
            if (Host.UiThread.IsCurrent)
            {
                action();
            }
            else
            {
                Host.UiThread.Post(action);
            }
        }
        #endregion

        #region Starting and finishing
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            ActivityStack.Start(this, intent, requestCode);
        }

        public void StartActivityForResult(Type activityType, int requestCode)
        {
            StartActivityForResult(new Intent(this, activityType), requestCode);
        }

        public void SetResult(Result resultCode)
        {
            SetResult(resultCode, null);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            ActivityStack.Finish(this);
        }

        /// <summary>The phone grants every runtime permission asked for.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // No prompt appears in this stub: the callback is posted to the UI thread without
            // asking the user, while Android first asks the user for any permission not yet
            // granted.
            var results = new Permission[permissions.Length];
            Host.UiThread.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }
        #endregion

        #region Managed dialogs
        public void ShowDialog(int id)
        {
            Dialog dialog;
            if (!m_managedDialogs.TryGetValue(id, out dialog))
            {
                dialog = OnCreateDialog(id);
                if (dialog == null)
                {
                    // When OnCreateDialog gives null, this stub throws; Android shows nothing and
                    // carries on.
                    throw new ArgumentException("OnCreateDialog gave no dialog for id " + id);
                }
                m_managedDialogs[id] = dialog;
                dialog.EnsureCreated();
            }
            // As Android: the dialog is created (OnCreateDialog, then its OnCreate) before OnPrepareDialog.
            OnPrepareDialog(id, dialog);
            dialog.Show();
        }

        protected virtual Dialog OnCreateDialog(int id)
        {
            return null;
        }

        protected virtual void OnPrepareDialog(int id, Dialog dialog)
        {
        }
        #endregion

        #region Lifecycle (overridables)
        /// <summary>
        /// These lifecycle callbacks do nothing and never check that an override calls the base
        /// method. Android checks this and throws SuperNotCalledException when the base call is
        /// missing.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
        #endregion

        #region Lifecycle (driven by the activity stack)
        /// <summary>Called after each change of State: a fragment activity moves its fragments along.</summary>
        internal virtual void OnStateChanged()
        {
        }

        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
            State = LifecycleState.Created;
            OnStateChanged();
            Host.Application?.DispatchActivityCreated(this, savedInstanceState);
        }

        internal void PerformStart()
        {
            OnStart();
            State = LifecycleState.Started;
            OnStateChanged();
            Host.Application?.DispatchActivityStarted(this);
        }

        internal void PerformResume()
        {
            OnResume();
            State = LifecycleState.Resumed;
            OnStateChanged();
            Host.Application?.DispatchActivityResumed(this);
        }

        internal void PerformPause()
        {
            State = LifecycleState.Started;
            OnStateChanged();
            OnPause();
            Host.Application?.DispatchActivityPaused(this);
        }

        internal void PerformStop()
        {
            State = LifecycleState.Created;
            OnStateChanged();
            OnStop();
            Host.Application?.DispatchActivityStopped(this);
        }

        internal void PerformDestroy()
        {
            foreach (var dialog in m_managedDialogs.Values)
            {
                dialog.Dismiss();
            }
            foreach (var dialog in Host.OpenDialogs.ToArray())
            {
                if (dialog.Context == this)
                {
                    dialog.Dismiss();
                }
            }
            State = LifecycleState.Initial;
            OnStateChanged();
            OnDestroy();
            Host.Application?.DispatchActivityDestroyed(this);
        }

        internal void PerformSaveInstanceState(Bundle outState)
        {
            OnSaveInstanceState(outState);
            Host.Application?.DispatchActivitySaveInstanceState(this, outState);
        }

        internal void PerformNewIntent(Intent intent)
        {
            OnNewIntent(intent);
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }
        #endregion
    }
}
