// Stand-in for Android.App.Application (Android platform): the app's process-wide context; created by the phone
// (QuanoLin.AndroidStandIn.Host.Start), it gets OnCreate and tells its listeners about every activity's lifecycle.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using QuanoLin.AndroidStandIn;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        private readonly List<IActivityLifecycleCallbacks> m_callbacks = new List<IActivityLifecycleCallbacks>();

        public Application()
        {
            _Register();
        }

        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _Register();
        }

        /// <summary>As on a phone, the application context is there while the application's own constructor runs.</summary>
        private void _Register()
        {
            if (Host.Application == null)
            {
                Host.Application = this;
            }
        }

        /// <summary>The application context of the running app.</summary>
        public static Context Context
        {
            get { return Host.Application; }
        }

        public virtual void OnCreate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            m_callbacks.Add(callback);
        }

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            m_callbacks.Remove(callback);
        }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }

        internal void DispatchActivityCreated(Activity activity, Bundle state)
        {
            foreach (var c in m_callbacks.ToArray()) c.OnActivityCreated(activity, state);
        }

        internal void DispatchActivityStarted(Activity activity)
        {
            foreach (var c in m_callbacks.ToArray()) c.OnActivityStarted(activity);
        }

        internal void DispatchActivityResumed(Activity activity)
        {
            foreach (var c in m_callbacks.ToArray()) c.OnActivityResumed(activity);
        }

        internal void DispatchActivityPaused(Activity activity)
        {
            foreach (var c in m_callbacks.ToArray()) c.OnActivityPaused(activity);
        }

        internal void DispatchActivityStopped(Activity activity)
        {
            foreach (var c in m_callbacks.ToArray()) c.OnActivityStopped(activity);
        }

        internal void DispatchActivitySaveInstanceState(Activity activity, Bundle state)
        {
            foreach (var c in m_callbacks.ToArray()) c.OnActivitySaveInstanceState(activity, state);
        }

        internal void DispatchActivityDestroyed(Activity activity)
        {
            foreach (var c in m_callbacks.ToArray()) c.OnActivityDestroyed(activity);
        }
    }
}
