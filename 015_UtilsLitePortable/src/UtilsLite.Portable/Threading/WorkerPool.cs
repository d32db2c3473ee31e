/*
 * Implements the worker pool on the .NET thread pool. Sessions are created bound to this pool, and
 * Run executes a work item there. A failure goes to the exception manager and faults the session;
 * on success an auto-end session is ended.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using UtilsLite.Diagnostics;

namespace UtilsLite.Threading
{
    /// <summary>
    /// The <see cref="IWorkerPool"/> of the thread pool.
    /// </summary>
    public class WorkerPool : IWorkerPool
    {
        private static readonly WorkerPool ms_default = new WorkerPool();

        public static WorkerPool Default
        {
            get { return ms_default; }
        }

        public WorkerSession BeginSession(bool autoEnd = false)
        {
            return new WorkerSession(this, autoEnd);
        }

        public WorkerSession<T> BeginSession<T>(bool autoEnd = false)
        {
            return new WorkerSession<T>(this, autoEnd);
        }

        public Task Run(WorkerSession session, Func<Task> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            Check.That<PreCondition>().WithId("261210175001").IsNotNull(session)
                .WithId("261210175002").IsNotNull(func);

            // The token only keeps the delegate from starting; it is not passed to the work
            // itself.
            return Task.Run(async () =>
            {
                try
                {
                    await func().ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    ExceptionManager.Manage(e);
                    session.Fault(e);
                    // Skips the auto end because the session is already faulted, and the returned
                    // task still completes normally.
                    return;
                }

                if (session.AutoEnd)
                {
                    session.End();
                }
            }, cancellationToken);
        }
    }
}
