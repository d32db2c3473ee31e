/*
 * Estimates whether the device is joined to the remote gateway's Wi-Fi access point, on Android
 * Oreo and above. Below Oreo it returns null without trying. It also returns null when
 * fine-location permission and geolocation are both available. Otherwise the answer comes from
 * DroidNetworkUtils, which receives an SSID prefix test, a fixed address, a number and a network
 * picker.
 */
using Android.App;
using Android.Net;
using BrineNex.Mobile.WiFiConfiguration;
using QuanoLin.Mobile.Bridge.WiFiConfiguration;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Droid.RuntimePermissions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Infrastructure
{
    public class AndroidPieHeuristics : DiagnosableObject, IAndroidPieHeuristics
    {
        public readonly Injectable<GeolocationManager> GeolocationManager = new Injectable<GeolocationManager>();
        public readonly Injectable<IWiFiConfigSettings> Settings          = new Injectable<IWiFiConfigSettings>();

        public bool? IsConnectedToRemoteGwThermoAccessPoint()
        {
            if (DroidVersion.IsAndroidOreoOrAbove() == false)
            {
                return null;
            }

            Logger.WriteInfo("Trying AndroidPie SSID Heuristics");


            // These two checks only write log lines; the decision below repeats both calls.
            if (GeolocationManager.@_.IsGeolocationActive() == false)
            {
                Logger.WriteInfo("Geolocation NOT active");
            }

            if (RuntimePermissionsHelper.HasAccessFineLocationRuntimePermissions(Application.Context) == false)
            {
                Logger.WriteInfo("AccessFineLocationRuntimePermissions NOT granted");
            }


            // The heuristic runs when either the permission is missing or geolocation is off. For
            // example, with permission granted but geolocation off, it runs; with both available,
            // control falls through to return null.
            if (RuntimePermissionsHelper.HasAccessFineLocationRuntimePermissions(Application.Context) == false
                || GeolocationManager.@_.IsGeolocationActive() == false)
            {
                // An SSID matches when it starts with the configured access point SSID, so longer
                // names with that prefix also count.
                return DroidNetworkUtils.IsConnectedToWiFiNetwork(ssid => ssid.StartsWith(Settings.@_.RemoteGwThermoAccessPointSsid), "192.168.1.1", 3000, _FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet);
            }

            return null;
        }

        /// <summary>
        /// Chooses the overload by API level: Lollipop and above use the parameterless call, older
        /// versions pass WiFiNetworks.Available.
        /// </summary>
        private static Network _FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet()
        {
            if (DroidVersion.IsAndroidLollipopOrAbove())
            {
                return DroidNetworkUtils.FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet();
            }

            return DroidNetworkUtils.FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet(WiFiNetworks.Available);
        }
    }
}
