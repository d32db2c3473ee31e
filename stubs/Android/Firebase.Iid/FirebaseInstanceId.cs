// Stand-in for Firebase.Iid (Firebase for Android): the instance id has a fixed token; its service is a plain service.
using Android.App;

namespace Firebase.Iid
{
    public sealed class FirebaseInstanceId : Java.Lang.Object
    {
        private static readonly FirebaseInstanceId ms_instance = new FirebaseInstanceId();

        private FirebaseInstanceId()
        {
        }

        public static FirebaseInstanceId Instance
        {
            get { return ms_instance; }
        }

        /// <summary>The phone's push token (fixed: nothing is ever pushed to the stand-in).</summary>
        public string Token
        {
            get { return "standin-firebase-token-5a1d0e2c4b3f6789"; }
        }
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }
}
