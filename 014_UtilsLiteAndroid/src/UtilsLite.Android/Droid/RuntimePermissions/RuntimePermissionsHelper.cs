using Android;
using Android.Content;
using Android.Content.PM;

namespace UtilsLite.Droid.RuntimePermissions
{
    /// <summary>
    /// Whether the user granted the app the runtime permissions it needs.
    /// </summary>
    public static class RuntimePermissionsHelper
    {
        /// <summary>
        /// Whether the app may read the precise location (also needed to read WiFi scans and SSIDs).
        /// </summary>
        public static bool HasAccessFineLocationRuntimePermissions(Context context)
        {
            return context.CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Permission.Granted;
        }
    }
}
