/*
 * Reacts to a change of device locale. It refreshes SystemCulture, then restarts the app from the
 * launcher as the root activity. If an activity is current, the restart happens at once. Otherwise
 * the receiver waits for the app to come back to the foreground, removes its own handler, and then
 * restarts, passing the current gateway when one is set.
 */
namespace QuanoLin.Mobile.Infrastructure
{
    using System;
    using Android.App;
    using Android.Content;
    using UtilsLite.Extensions;
    using UtilsLite.Patterns;
    using QuanoLin.Mobile.Core;
    
    [BroadcastReceiver]
    [IntentFilter(new[] { Intent.ActionLocaleChanged })]
    public class LanguageChangedBroadcastReceiver : BroadcastReceiverBase
    {
        public readonly Injectable<MyActivityManager> ActivityManager = new Injectable<MyActivityManager>();
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();

        public override void OnReceive(Context context, Intent intent)
        {
            // Runs before any restart so the relaunched screens read the new culture.
            SystemCulture.Update();

            var activity = ActivityManager.Ref.CurrentActivity;
            if(activity != null)
            {
                AppLauncherActivity.StartAsRoot(activity, false);
            }
            else
            {
                ActivityManager.Ref.BroughtToForeground += _Handle_ActivityManager_BroughtToForeground;
            }
        }

        private void _Handle_ActivityManager_BroughtToForeground(object sender, EventArgs e)
        {
            // The handler unsubscribes first so that one foreground event triggers only one
            // restart.
            ActivityManager.Ref.BroughtToForeground -= _Handle_ActivityManager_BroughtToForeground;
            var activity = ActivityManager.Ref.CurrentActivity;
            if (activity != null)
            {
                var gatewayId = AppState.Ref.CurrentGatewayId;
                // A null, empty or blank gateway id falls back to the plain launcher restart.
                if(!gatewayId.IsNullOrBlank(true))
                {
                    AppLauncherActivity.StartAsRoot(activity, gatewayId);
                }
                else
                {
                    AppLauncherActivity.StartAsRoot(activity, false);
                }
            }
        }
    }
}
