/*
 * Builds and posts a single Android status-bar notification from the caller's title, optional
 * description, icons and launch intent. On Android Oreo and later, it first ensures one
 * high-importance channel exists, guarded by a shared static flag, and tags each notification with
 * that channel's id. Tapping the notification opens the given intent and dismisses it.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Java.Lang;
using Android.OS;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Threading;

namespace QuanoLin.Mobile.Infrastructure
{
    public static class NotificationHelper
    {
        /// <summary>
        /// Process-wide flag shared by every Notify call, guarding one-time creation of the
        /// notification channel.
        /// </summary>
        private static readonly InterlockedBoolean ms_channelCreated = new InterlockedBoolean();

        /// <summary>
        /// Joins a fixed prefix with the last dot-separated segment of the package name constant;
        /// Notify uses it both to create the channel and to tag notifications, so both ids always
        /// match.
        /// </summary>
        private static string _ChannelId()
        {
            const string packageName = "com.calvidex.velis";
            string suffix = packageName.Split('.').Last();
            return $"7FDAE3730E52416A910FFC6CBE7AF8A3_{suffix}";
        }

        public static void Notify(int notificationId, string title, string description, int smallIconId, int largeIconId, Intent notificationIntent)
        {
            Check.That<PreCondition>().WithId("710201001253").IsNotNullOrEmpty(title)
                .WithId("710201001255").IsNotNull(notificationIntent);

            Context context = Application.Context;
            NotificationManager notificationManager = NotificationManager.FromContext(context);
            // Using notificationId as the request code with CancelCurrent means a repeated id
            // replaces the earlier pending intent, while different ids keep separate ones.
            PendingIntent pendingIntent = PendingIntent.GetActivity(context, notificationId, notificationIntent, PendingIntentFlags.CancelCurrent);

            Notification.Builder builder = new Notification.Builder(context: context);

            /* Set icons. */
            BitmapDrawable bitmapDrawable = context.Resources.GetDrawable(largeIconId) as BitmapDrawable;
            // Stays null when the large-icon drawable is not a BitmapDrawable, in which case no
            // large icon is set.
            Bitmap largeIconBitmap = null;
            if (bitmapDrawable != null)
                largeIconBitmap = bitmapDrawable.Bitmap;

            var defaultSound = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

            builder.SetContentIntent(pendingIntent).SetSmallIcon(smallIconId).SetAutoCancel(true).SetContentTitle(title).SetSound(defaultSound).SetWhen(JavaSystem.CurrentTimeMillis());
            if (DroidVersion.IsAndroidOreoOrAbove())
            {
                // The channel is created only when the shared flag's True(false) call returns
                // true, but every Oreo-or-later notification gets the channel id.
                if (ms_channelCreated.True(false))
                {
                    const string packageName = "com.calvidex.velis";
                    string suffix = packageName.Split('.').Last();
                    var channel = new NotificationChannel(_ChannelId(), suffix, NotificationImportance.High);
                    notificationManager.CreateNotificationChannel(channel);
                }

                builder.SetChannelId(_ChannelId());
            }

            /* Set description. */
            if (!description.IsNullOrBlank(trim: true))
            {
                builder.SetContentText(description).SetStyle(new Notification.BigTextStyle().BigText(description).SetBigContentTitle(title));
            }

            if (largeIconBitmap != null)
            {
                builder.SetLargeIcon(largeIconBitmap);
            }

            Notification notification = builder.Notification;

            // Posting with an id that is already shown updates that notification in place.
            notificationManager.Notify(notificationId, notification);
        }
    }
}
