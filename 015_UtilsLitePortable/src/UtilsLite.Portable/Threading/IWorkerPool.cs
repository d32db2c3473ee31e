using System;
using System.Threading;
using System.Threading.Tasks;

namespace UtilsLite.Threading
{
    /// <summary>
    /// Runs work off the calling thread, grouped in sessions that the caller can wait for.
    /// </summary>
    public interface IWorkerPool
    {
        /// <param name="autoEnd">True to end the session when the work run in it completes; false to end it with <see cref="WorkerSession.End"/>.</param>
        WorkerSession BeginSession(bool autoEnd = false);

        WorkerSession<T> BeginSession<T>(bool autoEnd = false);

        /// <summary>
        /// Runs the work on the thread pool. An exception of the work is managed and faults the session
        /// (it comes out of <see cref="WorkerSession.Task"/>, not of the returned task).
        /// </summary>
        Task Run(WorkerSession session, Func<Task> func, CancellationToken cancellationToken = default(CancellationToken));
    }
}
