using System.Threading;

namespace UtilsLite.Threading
{
    /// <summary>
    /// Knows the main (UI) thread: <see cref="EnsureInitialized"/> is called on it at startup.
    /// </summary>
    public static class ThreadHelper
    {
        private static int ms_mainThreadId = -1;

        /// <summary>Records the calling thread as the main thread, on the first call only.</summary>
        public static void EnsureInitialized()
        {
            Interlocked.CompareExchange(ref ms_mainThreadId, Thread.CurrentThread.ManagedThreadId, -1);
        }

        public static bool IsOnMainThread
        {
            get { return Thread.CurrentThread.ManagedThreadId == Volatile.Read(ref ms_mainThreadId); }
        }
    }
}
