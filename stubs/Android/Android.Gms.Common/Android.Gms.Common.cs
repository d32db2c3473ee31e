// Stand-in for Android.Gms.Common (Google Play Services): the services are there and up to date.
using Android.Content;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        private static readonly GoogleApiAvailability ms_instance = new GoogleApiAvailability();

        private GoogleApiAvailability()
        {
        }

        public static GoogleApiAvailability Instance
        {
            get { return ms_instance; }
        }

        public int IsGooglePlayServicesAvailable(Context context)
        {
            // Always success, whatever the device; the real check can return an error code.
            return ConnectionResult.Success;
        }

        public bool IsUserResolvableError(int errorCode)
        {
            return errorCode != ConnectionResult.Success;
        }

        public string GetErrorString(int errorCode)
        {
            return errorCode == ConnectionResult.Success ? "SUCCESS" : "UNKNOWN_ERROR_CODE(" + errorCode + ")";
        }
    }
}
