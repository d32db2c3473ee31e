// Stand-in for Android.Provider (Android platform): system settings: the WiFi settings screen's action and the phone's id.
using Android.Content;

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";

        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The phone's setting of that name (only the phone's id is known).</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                return name == AndroidId ? "5a1d0e2c4b3f6789" : null;
            }
        }
    }
}
