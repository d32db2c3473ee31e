using System;
using Android.OS;

namespace UtilsLite.Droid
{
    /// <summary>
    /// The UI thread of the app, for code that has no activity at hand.
    /// </summary>
    public static class DroidUIThread
    {
        #region Fields

        private static readonly object ms_locker = new object();
        private static Handler ms_handler;

        #endregion

        /// <summary>
        /// Runs the action at once when called on the UI thread, otherwise posts it to the UI thread.
        /// </summary>
        public static void Run(Action action)
        {
            if (Looper.MyLooper() == Looper.MainLooper)
            {
                action();
                return;
            }

            _Handler.Post(action);
        }

        private static Handler _Handler
        {
            get
            {
                lock (ms_locker)
                {
                    return ms_handler ?? (ms_handler = new Handler(Looper.MainLooper));
                }
            }
        }
    }
}
