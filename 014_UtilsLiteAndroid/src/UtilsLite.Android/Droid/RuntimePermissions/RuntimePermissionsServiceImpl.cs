using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;

namespace UtilsLite.Droid.RuntimePermissions
{
    /// <summary>
    /// Asks the user for runtime permissions through an activity; the activity passes its
    /// OnRequestPermissionsResult on to <see cref="OnRequestPermissionsResult"/>.
    /// </summary>
    public class RuntimePermissionsServiceImpl : IRuntimePermissionsServiceImpl
    {
        #region Fields

        // Request codes of FragmentActivity must fit in the lower 16 bits.
        private const int k_firstRequestCode = 0x2000;
        private const int k_lastRequestCode = 0x2FFF;

        private static readonly object ms_locker = new object();
        private static int ms_nextRequestCode = k_firstRequestCode;

        private readonly Activity m_activity;
        private readonly Dictionary<int, Action<IEnumerable<string>>> m_pendingRequests = new Dictionary<int, Action<IEnumerable<string>>>();

        #endregion

        public RuntimePermissionsServiceImpl(Activity activity)
        {
            m_activity = activity;
        }

        #region IRuntimePermissionsServiceImpl

        /// <summary>
        /// Asks the user for the permissions not granted yet; the callback gets the granted ones
        /// (at once when all are granted already).
        /// </summary>
        public void RequestPermissions(IEnumerable<string> permissions, Action<IEnumerable<string>> callback)
        {
            var all = permissions.Distinct().ToArray();
            var missing = all.Where(x => m_activity.CheckSelfPermission(x) != Permission.Granted).ToArray();
            if (missing.Length == 0)
            {
                callback(all);
                return;
            }

            var alreadyGranted = all.Except(missing).ToArray();
            var requestCode = _NextRequestCode();
            lock (m_pendingRequests)
            {
                m_pendingRequests[requestCode] = granted => callback(alreadyGranted.Concat(granted).ToArray());
            }

            m_activity.RunOnUiThread(() => m_activity.RequestPermissions(missing, requestCode));
        }

        /// <summary>
        /// The user's answer to a request of <see cref="RequestPermissions"/>: its callback gets the granted permissions.
        /// </summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            Action<IEnumerable<string>> callback;
            lock (m_pendingRequests)
            {
                if (!m_pendingRequests.TryGetValue(requestCode, out callback))
                {
                    return;
                }
                m_pendingRequests.Remove(requestCode);
            }

            var granted = permissions.Where((x, i) => i < grantResults.Length && grantResults[i] == Permission.Granted).ToArray();
            callback(granted);
        }

        #endregion

        private static int _NextRequestCode()
        {
            lock (ms_locker)
            {
                var requestCode = ms_nextRequestCode;
                ms_nextRequestCode = requestCode == k_lastRequestCode ? k_firstRequestCode : requestCode + 1;
                return requestCode;
            }
        }
    }
}
