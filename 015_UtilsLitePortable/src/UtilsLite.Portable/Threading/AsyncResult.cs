/*
 * Carries the outcome of one asynchronous call as an IAsyncResult. The worker stores a result or
 * an exception, then SetCompleted raises the completion flag and signals the wait handle. The
 * handle is created either up front or on first request. One lock orders completion against that
 * late creation, so a waiter is never left on an event that will not be signaled. Call SetResult
 * or SetException before SetCompleted.
 */
using System;
using System.Threading;

namespace UtilsLite.Threading
{
    /// <summary>
    /// The <see cref="IAsyncResult"/> of a call started by AsyncInvoker: it receives the result or the exception, then completes.
    /// </summary>
    public class AsyncResult<TResult> : IAsyncResult
    {
        #region Fields

        private readonly object m_state;
        private readonly object m_lock = new object();
        private ManualResetEvent m_waitHandle;
        /// <summary>
        /// Volatile so IsCompleted can read it without taking the lock.
        /// </summary>
        private volatile bool m_completed;
        private TResult m_result;
        private Exception m_exception;

        #endregion


        #region Life cycle

        /// <param name="createWaitHandle">True to create <see cref="AsyncWaitHandle"/> at once, false to create it on first use.</param>
        public AsyncResult(bool createWaitHandle, object state)
        {
            m_state = state;
            if (createWaitHandle)
            {
                m_waitHandle = new ManualResetEvent(false);
            }
        }

        #endregion


        #region Methods

        public void SetResult(TResult result)
        {
            m_result = result;
        }

        public void SetException(Exception exception)
        {
            m_exception = exception;
        }

        public void SetCompleted()
        {
            lock (m_lock)
            {
                m_completed = true;
                // Null while no handle has been asked for; a handle created later takes its
                // starting state from m_completed instead.
                m_waitHandle?.Set();
            }
        }

        #endregion


        #region IAsyncResult

        public object AsyncState
        {
            get { return m_state; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                lock (m_lock)
                {
                    if (m_waitHandle == null)
                    {
                        // Starts signaled if completion already happened, since SetCompleted will
                        // not run again to set it.
                        m_waitHandle = new ManualResetEvent(m_completed);
                    }
                    return m_waitHandle;
                }
            }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return m_completed; }
        }

        #endregion
    }
}
