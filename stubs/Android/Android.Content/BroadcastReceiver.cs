// Stand-in for Android.Content.BroadcastReceiver, its attribute, and the dialog interfaces of Android.Content (Android platform).
using System;
using Android.App;
using Android.OS;

namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);

        public Result ResultCode { get; set; }

        public string ResultData { get; set; }

        public Bundle ResultExtras { get; set; }

        public void SetResult(Result code, string data, Bundle extras)
        {
            ResultCode = code;
            ResultData = data;
            ResultExtras = extras;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Permission { get; set; }
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Name { get; set; }
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }
}
