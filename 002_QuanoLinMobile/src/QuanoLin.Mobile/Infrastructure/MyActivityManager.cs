/*
 * Reacts to the app moving between foreground and background. On foreground it may launch the
 * Wi-Fi configuration wizard, then connects the broker channel, and only afterwards notifies the
 * auth service. On background it starts disconnecting and sets WiFiConfigWizard.RewindRequired for
 * a wizard that is not at gateway registration. The wizard is skipped when the wizard or launcher
 * activity is itself in front, and it is started only when AccessPoint.IsRemoteGwThermo accepts a
 * context from the wizard helper. The IAppForegroundStateManager events and flag are explicit
 * pass-throughs to the base class.
 */
using System;
using Android.App;
using BrineNex.Mobile.WiFiConfiguration;
using BrineNex.Mobile.WiFiConfiguration.Wizards;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Broker;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities.Cryptography;
using QuanoLin.Mobile.NewWiFiConfiguration;
using QuanoLin.Mobile.Presentation;
using UtilsLite;
using UtilsLite.Droid;
using UtilsLite.Droid.RuntimePermissions;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Wizards;

#pragma warning disable TASK003 // We use intentionally here FireAndForget

namespace QuanoLin.Mobile.Infrastructure
{
    public class MyActivityManager : AppForegroundManager, IAppForegroundStateManager
    {
        public readonly Injectable<IBrokerChannelDialer> Dialer = new Injectable<IBrokerChannelDialer>();
        public readonly Injectable<WiFiConfigWizardHelper> WiFiConfigWizardHelper = new Injectable<WiFiConfigWizardHelper>();
        public readonly Injectable<GeolocationManager> GeolocationManager = new Injectable<GeolocationManager>();
        public readonly Injectable<IAuthService> AuthService = new Injectable<IAuthService>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();
        public readonly Injectable<AppState> AppState = new Injectable<AppState>();
        public readonly Injectable<ISecureStore> SecureStore = new Injectable<ISecureStore>();

        /// <summary>
        /// This method is async void, so the caller does not wait for the connection. The wizard
        /// check runs synchronously before the first await, so ConnectAsync does not hold it up.
        /// </summary>
        protected override async void _OnForeground(Activity activity)
        {
            _StartWiFiConfigIfNeeded(activity);

            await Dialer._.ConnectAsync();

            // Reached only after ConnectAsync has completed.
            AuthService._.NotifyNewMobileAppUserSessionIfNeeded();
        }



        protected override void _OnBackground(Activity activity)
        {
            // Not awaited, so the wizard check below runs while the disconnect may still be in
            // progress.
            Dialer._.DisconnectAsync();

            var currentWizard = WiFiConfigWizard.Current;

            // A wizard at GatewayRegistrationStep is left as it is; a wizard at any other step
            // gets RewindRequired set.
            if (currentWizard != null && !(currentWizard.CurrentOrStartStep is GatewayRegistrationStep))
            {
                WiFiConfigWizard.RewindRequired = true; 
            }
        }


        private void _StartWiFiConfigIfNeeded(Activity foregroundActivity)
        {
            if (foregroundActivity is NewWiFiConfiguration.WifiConfigWizardActivity)
                return;

            if (foregroundActivity is AppLauncherActivity)
                return;

            // From Pie onward, a missing fine-location permission or inactive geolocation starts a
            // separate SSID probe. The probe is fire-and-forget, so the access-point check below
            // does not wait for its result.
            if (DroidVersion.IsAndroidPieOrAbove())
            {
                if (!RuntimePermissionsHelper.HasAccessFineLocationRuntimePermissions(Application.Context) || GeolocationManager._.IsGeolocationActive() == false) //Android requires location permissions when scanning for wifi since Android Pie
                {
                    new RemoteGwThermoSsidProbingService().ProbeAsync(System.Threading.CancellationToken.None).FireAndForget();
                }
            }

            // StartMe is reached only when IsRemoteGwThermo, given a fresh context from the
            // helper, does not compare equal to false.
            if (AccessPoint.IsRemoteGwThermo(WiFiConfigWizardHelper._.CreateContext()) == false)
            {
                return;
            }

            NewWiFiConfiguration.WifiConfigWizardActivity.StartMe(foregroundActivity);
        }

        /// <summary>
        /// These explicit implementations forward to the base class, so interface subscribers
        /// attach to the same events as direct subscribers.
        /// </summary>
        event EventHandler IAppForegroundStateManager.BroughtToForeground
        {
            add => BroughtToForeground += value;
            remove => BroughtToForeground -= value;
        }

        event EventHandler IAppForegroundStateManager.SentToBackground
        {
            add => SentToBackground += value;
            remove => SentToBackground -= value;
        }

        bool IAppForegroundStateManager.IsForegroundApp => IsForegroundApp;
    }
}
