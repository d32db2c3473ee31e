// Stand-in for Android.App's notifications and downloads (Android platform): notifications are recorded in
// QuanoLin.AndroidStandIn.Host.Notifications, downloads in Host.Downloads (recorded, not made).
using Android.Content;
using Android.Graphics;
using QuanoLin.AndroidStandIn;

namespace Android.App
{
    public enum NotificationImportance
    {
        High = 4,
    }

    public enum PendingIntentFlags
    {
        CancelCurrent = 0x10000000,
    }

    public enum DownloadVisibility
    {
        VisibleNotifyCompleted = 1,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        internal Intent Intent { get; }

        /// <summary>
        /// This stub ignores the request code and flags, so CancelCurrent has no effect; Android
        /// uses them to decide whether an existing PendingIntent is reused or replaced.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent);
        }
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// This stub drops the name and importance; Android shows the name in the app's
        /// notification settings and uses the importance to decide how the channel's notifications
        /// alert.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }
    }

    public sealed class Notification : Java.Lang.Object
    {
        internal string Title { get; set; }
        internal string Text { get; set; }
        internal PendingIntent ContentIntent { get; set; }

        public class Style : Java.Lang.Object
        {
        }

        public sealed class BigTextStyle : Style
        {
            public BigTextStyle BigText(string text)
            {
                return this;
            }

            public BigTextStyle SetBigContentTitle(string title)
            {
                return this;
            }
        }

        public sealed class Builder : Java.Lang.Object
        {
            private readonly Notification m_notification = new Notification();

            public Builder(Context context)
            {
            }

            public Notification Notification
            {
                get { return m_notification; }
            }

            public Notification Build()
            {
                return m_notification;
            }

            /// <summary>
            /// This setter and the others that only return this keep nothing, so a posted
            /// notification carries just the title, text and content intent.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel)
            {
                return this;
            }

            public Builder SetChannelId(string channelId)
            {
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                m_notification.ContentIntent = intent;
                return this;
            }

            public Builder SetContentText(string text)
            {
                m_notification.Text = text;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                m_notification.Title = title;
                return this;
            }

            public Builder SetLargeIcon(Bitmap icon)
            {
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Builder SetSound(Android.Net.Uri sound)
            {
                return this;
            }

            public Builder SetStyle(Style style)
            {
                return this;
            }

            public Builder SetWhen(long when)
            {
                return this;
            }
        }
    }

    /// <summary>Records the notifications the app posts (QuanoLin.AndroidStandIn.Host.Notifications).</summary>
    public sealed class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager()
        {
        }

        public static NotificationManager FromContext(Context context)
        {
            return (NotificationManager)context.GetSystemService(Context.NotificationService);
        }

        /// <summary>
        /// This stub does not keep channels; Android registers the channel so that notifications
        /// can name it through SetChannelId.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }

        public void Notify(int id, Notification notification)
        {
            // Each call adds a new entry, even when the id was already posted; Android replaces
            // the notification that has the same id.
            Host.Notifications.Add(new PostedNotification
            {
                Id = id,
                Title = notification.Title,
                Text = notification.Text,
                ContentIntent = notification.ContentIntent?.Intent,
            });
        }
    }

    public sealed class DownloadManager : Java.Lang.Object
    {
        private long m_lastId;

        internal DownloadManager()
        {
        }

        /// <summary>Records the download (QuanoLin.AndroidStandIn.Host.Downloads): the file it would save and the address it would read.</summary>
        public long Enqueue(Request request)
        {
            Host.Downloads.Add((request.Destination ?? request.Title) + " <- " + request.Uri);
            return ++m_lastId;
        }

        public sealed class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            public Android.Net.Uri Uri { get; }

            internal string Title { get; private set; }

            internal string Destination { get; private set; }

            public Request SetTitle(string title)
            {
                Title = title;
                return this;
            }

            public Request SetDestinationInExternalPublicDir(string dirType, string subPath)
            {
                // The destination is kept as plain text, e.g. "Download/app.apk" for dirType
                // "Download" and subPath "app.apk"; Android resolves it to a file in that public
                // folder of external storage.
                Destination = dirType + "/" + subPath;
                return this;
            }

            public Request AllowScanningByMediaScanner()
            {
                return this;
            }

            public Request SetNotificationVisibility(DownloadVisibility visibility)
            {
                return this;
            }
        }
    }
}
