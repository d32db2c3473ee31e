// Stand-in for the phone's push service (Google's cloud messaging in Play services): a message the cloud sent to the app
// reaches it as on Android, as the broadcast com.google.android.c2dm.intent.RECEIVE to the app's package, with the message's
// data fields as the intent's extras, which the app's manifest receivers of that broadcast take.
using System.Collections.Generic;
using Android.Content;

namespace QuanoLin.AndroidStandIn
{
    public static class PushService
    {
        public const string ReceiveAction = "com.google.android.c2dm.intent.RECEIVE";

        /// <summary>Hands the app a message of the cloud: its data fields (name and value).</summary>
        public static void Deliver(IDictionary<string, string> data)
        {
            var intent = new Intent(ReceiveAction);
            intent.AddCategory(Host.PackageName);
            foreach (var field in data)
            {
                intent.PutExtra(field.Key, field.Value);
            }
            Context.Deliver(Host.Application, intent);
        }
    }
}
