namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    using System;
    using Entities.Repos;
    using UtilsLite;
    using UtilsLite.Diagnostics;

    /// <summary>
    /// Wraps one SQLite transaction and holds the SqlDatabase's monitor from construction until
    /// disposal. Other code that locks the same object therefore waits until the transaction ends.
    /// Commit only records the outcome. Dispose then commits or rolls back and releases the
    /// monitor, and it must run on the thread that created the transaction.
    /// </summary>
    public class Transaction : DisposableObject, ITransaction
    {
        private readonly SqlDatabase m_database;
        private bool m_commit;
        private readonly int m_threadId;

        public Transaction(SqlDatabase database)
        {
            Check.That<PreCondition>().WithId("710201001826").IsNotNull(database);

            System.Threading.Monitor.Enter(database);

            m_database = database;
            // Monitor ownership is per thread, so the creating thread is remembered for the check
            // in _DoDispose.
            m_threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

            try
            {
                m_database.Connection.BeginTransaction();
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException from BeginTransaction is reported as an attempt to
                // nest transactions.
                throw new FatalException("SQLite transactions cannot be nested");
            }
        }

        protected override void _DoDispose(bool disposing)
        {
            if (disposing)
            {
                // Calling Monitor.Exit from a thread that does not own the monitor would fail, so
                // this mismatch is rejected first.
                if(m_threadId != System.Threading.Thread.CurrentThread.ManagedThreadId)
                    throw new FatalException("SQLite transaction must be completed by the same thread that " +
                        "has started it");

                try
                {
                    // m_commit stays false unless Commit was called, so a transaction disposed
                    // without Commit is rolled back.
                    if (m_commit) m_database.Connection.Commit();
                    else m_database.Connection.Rollback();
                }
                finally
                {
                    // The monitor is released even if Commit or Rollback throws.
                    System.Threading.Monitor.Exit(m_database);
                }
            }
        }

        public void Commit()
        {
            // Nothing is written here; the actual commit happens when the object is disposed.
            m_commit = true;
        }
    }
}
