using System;
using System.Threading;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace SQLite
{
    /// <summary>Base abstract class for all SQLite transactions</summary>
    public abstract class SQLiteTransactionBase : DisposableObject
    {
        private readonly ISQLiteConnection m_connection;
        private readonly object m_database;
        private bool m_commit;
        private readonly int m_threadId;

        /// <summary>Constructor</summary>
        /// <param name="connection">The SQLite connection</param>
        /// <param name="database">A synchronization object</param>
        protected SQLiteTransactionBase(ISQLiteConnection connection, object database)
        {
            Check.That<PreCondition>().WithId("710201001208").IsNotNull(connection).WithId("190417083209").IsNotNull(database);

            // The lock is held for the whole life of the transaction and released only in
            // _DoDispose. Monitor is reentrant, so a nested transaction on the same thread gets
            // past this line and fails in BeginTransaction instead.
            Monitor.Enter(database);
            m_connection = connection;
            m_database = database;
            m_threadId = Thread.CurrentThread.ManagedThreadId;
            bool started = false;
            try
            {
                connection.BeginTransaction();
                started = true;
            }
            catch (InvalidOperationException)
            {
                throw new FatalException("SQLite transactions cannot be nested");
            }
            finally
            {
                // Release the lock only when the transaction did not start; otherwise disposal
                // owns the release.
                if (!started)
                {
                    Monitor.Exit(database);
                }
            }
        }

        /// <summary>Notify of the completion of the transaction</summary>
        public event EventHandler Completed;
        /// <summary>Dispose of the transaction while specifying if the transaction is currently active.</summary>
        /// <param name="disposing">true while disposing, false from the finalizer</param>
        protected override void _DoDispose(bool disposing)
        {
            // The finalizer does nothing here, since it runs on another thread and cannot exit the
            // monitor.
            if (disposing)
            {
                // Monitor.Exit can only be called by the thread that entered, so disposal from
                // another thread is rejected before anything is completed.
                if (m_threadId != Thread.CurrentThread.ManagedThreadId)
                {
                    throw new FatalException("SQLite transaction must be completed by the same thread that has started it");
                }
                try
                {
                    if (m_commit)
                    {
                        m_connection.Commit();
                        _OnCommit();
                    }
                    else
                    {
                        m_connection.Rollback();
                        _OnRollback();
                    }
                }
                finally
                {
                    // Runs even when Commit or Rollback throws, so the lock is always released
                    // after a disposal that gets past the thread check.
                    _OnCompleted();
                    Monitor.Exit(m_database);
                }
            }
        }

        /// <summary>Notify of the rollback of the transaction</summary>
        protected virtual void _OnRollback()
        {
        }

        /// <summary>Notify of the commit of the transaction</summary>
        protected virtual void _OnCommit()
        {
        }

        /// <summary>Notify of the end of the transaction (committed or rolled back)</summary>
        protected virtual void _OnCompleted()
        {
            var completed = Completed;
            if (completed != null)
            {
                completed(this, EventArgs.Empty);
            }
        }

        /// <summary>Ensure that transaction will be committed on Dispose</summary>
        public void Commit()
        {
            // This only sets a flag. Disposing without calling it rolls back.
            m_commit = true;
        }
    }
}
