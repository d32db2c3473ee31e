// Stand-in for Firebase.Analytics (Firebase for Android): analytics do nothing.
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics ms_instance = new FirebaseAnalytics();

        private FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context)
        {
            return ms_instance;
        }

        /// <summary>
        /// Drops the event; Firebase logs it for upload.
        /// </summary>
        public void LogEvent(string name, Bundle parameters)
        {
        }

        public static class Event
        {
            public const string SelectContent = "select_content";
        }

        public static class Param
        {
            public const string ContentType = "content_type";
            public const string ItemId = "item_id";
        }
    }
}
