using System;
using System.Threading.Tasks;

using UtilsLite.Diagnostics;

namespace UtilsLite.Threading
{
    /// <summary>
    /// Runs a work in a session and ends the session when the work completes.
    /// </summary>
    public static class WorkerSessionHelper
    {
        /// <param name="endOnError">True to end the session normally when the work fails (the exception is managed), false to fail it.</param>
        public static void Run(WorkerSession session, Func<Task> func, bool endOnError)
        {
            Check.That<PreCondition>().WithId("261210175201").IsNotNull(session)
                .WithId("261210175202").IsNotNull(func);

            session.Run(async () =>
            {
                try
                {
                    await func().ConfigureAwait(false);
                }
                catch (Exception e) when (endOnError)
                {
                    ExceptionManager.Manage(e);
                }
                session.End();
            });
        }

        /// <param name="defaultReturnValue">True to end the session with default(T) when the work fails, false to fail it.</param>
        public static void RunFunc<T>(WorkerSession<T> session, Func<Task<T>> func, bool defaultReturnValue)
        {
            Check.That<PreCondition>().WithId("261210175203").IsNotNull(session);

            session.RunFunc(func, defaultReturnValue);
        }
    }
}
