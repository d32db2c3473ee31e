// Stand-in for Android.Support.V4.App.JobIntentService (Android support library): work enqueued for the service
// runs, one item after the other, on a background thread.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using QuanoLin.AndroidStandIn;

namespace Android.Support.V4.App
{
    public abstract class JobIntentService : Service
    {
        private static readonly object ms_lock = new object();
        private static readonly Dictionary<Type, Task> ms_queues = new Dictionary<Type, Task>();

        protected abstract void OnHandleWork(Intent work);

        /// <summary>
        /// Ignores context and jobId, which Android uses to schedule the job; each work item gets a
        /// new service, created and destroyed around it.
        /// </summary>
        public static void EnqueueWork(Context context, Java.Lang.Class cls, int jobId, Intent work)
        {
            lock (ms_lock)
            {
                Task queue;
                if (!ms_queues.TryGetValue(cls.Type, out queue))
                {
                    queue = Task.CompletedTask;
                }
                ms_queues[cls.Type] = queue.ContinueWith(_ =>
                {
                    try
                    {
                        var service = (JobIntentService)Activator.CreateInstance(cls.Type, true);
                        service.OnCreate();
                        service.OnHandleWork(work);
                        service.OnDestroy();
                    }
                    catch (Exception e)
                    {
                        Host.RecordCrash(e);
                    }
                }, TaskScheduler.Default);
            }
        }
    }
}
