// Stand-in for Android.App.Service (Android platform): a background component, created by Context.StartService.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
    [Flags]
    public enum StartCommandFlags
    {
        None = 0,
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
    }

    public class Service : ContextWrapper
    {
        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.NotSticky;
        }

        public virtual void OnDestroy()
        {
        }

        public virtual IBinder OnBind(Intent intent)
        {
            return null;
        }

        public void StopSelf()
        {
            // Calls OnDestroy at once on the calling thread; Android stops the service later,
            // through the system.
            OnDestroy();
        }
    }
}
