/*
 * Checks whether the phone is joined to a remote gateway thermostat's access point and, if so,
 * tries up to five times to download the Wi-Fi configuration from the configured read URL. The
 * first successful download sets Found and opens the Wi-Fi configuration wizard. Leaving the
 * foreground or cancelling ends the probe with false.
 */
using Android.Content;
using Android.Net.Wifi;
using BrineNex.Mobile.WiFiConfiguration;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.NewWiFiConfiguration;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Infrastructure
{
    public class RemoteGwThermoSsidProbingService : DiagnosableObject
    {
        public readonly Injectable<IAndroidPieHeuristics> AndroidPieHeuristics = new Injectable<IAndroidPieHeuristics>();
        public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();
        public readonly Injectable<IWiFiConfigManager> WiFiConfigManager = new Injectable<IWiFiConfigManager>();
        public readonly Injectable<IAppForegroundStateManager> AppForegroundStateManager = new Injectable<IAppForegroundStateManager>();
        private readonly object m_locker = new object();
        /// <summary>
        /// This flag is written under m_locker in _Process and read under the same lock by Found.
        /// Once set it is never cleared.
        /// </summary>
        private volatile bool m_found;

        public bool Found { get { lock(m_locker) { return m_found; } } }

        public async Task<bool> ProbeAsync(CancellationToken token)
        {
            // When the heuristics do not report such a connection, the probe ends at once without
            // any download.
            if (!AndroidPieHeuristics.Value.IsConnectedToRemoteGwThermoAccessPoint().ValueOrDefault())
            {
                return false;
            }

            return await _Process(token);
        }

        private async Task<bool> _Process(CancellationToken token)
        {
            string url = AppSettings._.WiFiConfigReadUrl(AppOptions.None);
            // Foreground state and cancellation are checked again before every attempt, and
            // nothing waits between attempts.
            for (int iAttempt = 0; iAttempt < 5; iAttempt++)
            {
                if (!AppForegroundStateManager._.IsForegroundApp)
                {
                    return false;
                }

                if (token.IsCancellationRequested)
                {
                    return false;
                }

                var attemptNo = iAttempt + 1;
                Logger.WriteInfo($"Running attempt {attemptNo}...");
                var result = await WiFiConfigManager._.Download(url, 1, 5000);
                if (result.Success)
                {
                    // Cancellation is checked again after the await, so a download that finishes
                    // after cancellation neither sets Found nor opens the wizard.
                    if (token.IsCancellationRequested)
                    {
                        return false;
                    }
                    lock (m_locker)
                    {
                        m_found = true;
                    }
                    Logger.WriteInfo($"Attempt {attemptNo} succeeded");
                    // If cancellation arrives between setting Found and this check, the wizard is
                    // skipped, but the method still returns true because the configuration was
                    // found.
                    if (!token.IsCancellationRequested)
                    {
                        WifiConfigWizardActivity.StartMe(Android.App.Application.Context);
                    }
                    return true;
                }
                Logger.WriteWarning($"Attempt {attemptNo} failed");
            }

            return false;
        }
    }
}
