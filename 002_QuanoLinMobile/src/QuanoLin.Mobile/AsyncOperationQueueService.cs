using Android.App;
using Android.Content;
using Android.OS;

namespace QuanoLin.Mobile
{
    /// <summary>
    /// Started by MyApplication while the operation queue has pending operations and stopped when it has none:
    /// a running service keeps the app's process alive, so the queued operations can complete when the app goes to background
    /// </summary>
    [Service]
    public class AsyncOperationQueueService : Service
    {
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.NotSticky;
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }
}
