using System;
using System.Threading;

using UtilsLite.Diagnostics;

namespace UtilsLite.Threading
{
    /// <summary>
    /// Runs the callbacks on the thread pool.
    /// </summary>
    public class ThreadPoolTaskFactory : ITaskFactory
    {
        public void StartNew(Action<object> callback, object state)
        {
            Check.That<PreCondition>().WithId("261210174901").IsNotNull(callback);

            ThreadPool.QueueUserWorkItem(x => callback(x), state);
        }
    }
}
