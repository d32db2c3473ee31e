using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace UtilsLite.Droid
{
    /// <summary>
    /// The handlers of the activities started for a result, by request code, until their result comes.
    /// </summary>
    public static class ActivityResultHandlerRegistry
    {
        #region Fields

        // Request codes of FragmentActivity must fit in the lower 16 bits.
        private const int k_firstRequestCode = 0x1000;
        private const int k_lastRequestCode = 0xFFFF;

        private static readonly object ms_locker = new object();
        private static readonly Dictionary<int, IActivityResultHandler> ms_handlers = new Dictionary<int, IActivityResultHandler>();
        private static int ms_nextRequestCode = k_firstRequestCode;

        #endregion

        /// <summary>
        /// Keeps the handler and returns the request code to start its activity with.
        /// </summary>
        internal static int Register(IActivityResultHandler handler)
        {
            lock (ms_locker)
            {
                var requestCode = ms_nextRequestCode;
                ms_nextRequestCode = requestCode == k_lastRequestCode ? k_firstRequestCode : requestCode + 1;
                ms_handlers[requestCode] = handler;
                return requestCode;
            }
        }

        /// <summary>
        /// Gives the result to the handler registered with the request code, once.
        /// </summary>
        /// <returns>false when no handler was registered with the request code.</returns>
        public static bool TryHandle(int requestCode, Result resultCode, Intent data, Activity activity)
        {
            IActivityResultHandler handler;
            lock (ms_locker)
            {
                if (!ms_handlers.TryGetValue(requestCode, out handler))
                {
                    return false;
                }
                ms_handlers.Remove(requestCode);
            }

            handler.Handle(resultCode, data, activity);
            return true;
        }
    }
}
