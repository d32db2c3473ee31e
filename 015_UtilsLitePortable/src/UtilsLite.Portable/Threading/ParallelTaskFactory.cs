using System;
using System.Threading.Tasks;

using UtilsLite.Diagnostics;

namespace UtilsLite.Threading
{
    /// <summary>
    /// Runs the callbacks as tasks of the default task scheduler.
    /// </summary>
    public class ParallelTaskFactory : ITaskFactory
    {
        public void StartNew(Action<object> callback, object state)
        {
            Check.That<PreCondition>().WithId("261210174902").IsNotNull(callback);

            Task.Factory.StartNew(callback, state);
        }
    }
}
