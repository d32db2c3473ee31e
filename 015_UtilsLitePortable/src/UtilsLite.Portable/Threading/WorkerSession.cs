using System;
using System.Threading;
using System.Threading.Tasks;

using UtilsLite.Diagnostics;

namespace UtilsLite.Threading
{
    /// <summary>
    /// A unit of work of a <see cref="IWorkerPool"/>: <see cref="Task"/> completes when the session ends, or fails with the exception of its work.
    /// </summary>
    public class WorkerSession
    {
        #region Fields

        private readonly IWorkerPool m_pool;
        private readonly bool m_autoEnd;
        private readonly TaskCompletionSource<bool> m_completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        #endregion


        #region Life cycle

        internal WorkerSession(IWorkerPool pool, bool autoEnd)
        {
            m_pool = pool;
            m_autoEnd = autoEnd;
        }

        #endregion


        #region Properties

        public Task Task
        {
            get { return m_completion.Task; }
        }

        internal bool AutoEnd
        {
            get { return m_autoEnd; }
        }

        #endregion


        #region Methods

        /// <summary>Runs the work in this session without waiting for it.</summary>
        public void Run(Func<Task> func)
        {
            m_pool.Run(this, func);
        }

        public void End()
        {
            m_completion.TrySetResult(true);
        }

        public void Fault(Exception exception)
        {
            Check.That<PreCondition>().WithId("261210175101").IsNotNull(exception);

            m_completion.TrySetException(exception);
        }

        /// <summary>Blocks until the session ends or fails; false if the timeout expires first.</summary>
        public bool WaitForCompletion(int millisecondsTimeout = Timeout.Infinite)
        {
            try
            {
                return m_completion.Task.Wait(millisecondsTimeout);
            }
            catch (AggregateException)
            {
                return true; // Failed: the exception was already managed.
            }
        }

        #endregion
    }


    /// <summary>
    /// A <see cref="WorkerSession"/> whose work gives a <see cref="Result"/>.
    /// </summary>
    public class WorkerSession<T> : WorkerSession
    {
        private T m_result;

        internal WorkerSession(IWorkerPool pool, bool autoEnd)
            : base(pool, autoEnd)
        {
        }

        /// <summary>The result of the work once the session has ended; default(T) before, or if the work failed.</summary>
        public T Result
        {
            get { return m_result; }
        }

        /// <summary>
        /// Runs the work in this session and ends it with the result.
        /// If the work fails: with <paramref name="defaultReturnValue"/> the session ends with default(T), otherwise it fails.
        /// </summary>
        public void RunFunc(Func<Task<T>> func, bool defaultReturnValue)
        {
            Check.That<PreCondition>().WithId("261210175102").IsNotNull(func);

            Run(async () =>
            {
                try
                {
                    m_result = await func().ConfigureAwait(false);
                }
                catch (Exception e) when (defaultReturnValue)
                {
                    ExceptionManager.Manage(e);
                    m_result = default(T);
                }
                End();
            });
        }
    }
}
