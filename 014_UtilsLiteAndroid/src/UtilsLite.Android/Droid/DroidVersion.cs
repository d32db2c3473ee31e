using Android.OS;

namespace UtilsLite.Droid
{
    /// <summary>
    /// The Android version of the phone the app runs on.
    /// </summary>
    public static class DroidVersion
    {
        #region Fields

        // API levels (Build.VERSION_CODES).
        private const int k_lollipop = 21;
        private const int k_lollipopMr1 = 22;
        private const int k_oreo = 26;
        private const int k_pie = 28;

        #endregion

        private static int _SdkInt
        {
            get { return (int)Build.VERSION.SdkInt; }
        }

        /// <summary>Android 5.0 or newer.</summary>
        public static bool IsAndroidLollipopOrAbove()
        {
            return _SdkInt >= k_lollipop;
        }

        /// <summary>Android 5.1 or older.</summary>
        public static bool IsAndroidLollipopOrBelow()
        {
            return _SdkInt <= k_lollipopMr1;
        }

        /// <summary>Android 8.0 or newer.</summary>
        public static bool IsAndroidOreoOrAbove()
        {
            return _SdkInt >= k_oreo;
        }

        /// <summary>Android 9 or newer.</summary>
        public static bool IsAndroidPieOrAbove()
        {
            return _SdkInt >= k_pie;
        }
    }
}
