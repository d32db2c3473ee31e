using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Java.Net;

namespace UtilsLite.Droid
{
    /// <summary>
    /// The WiFi networks of the phone, to talk to a device's own access point (a WiFi network with no internet)
    /// while the phone may route the traffic through another network.
    /// </summary>
    public static class DroidNetworkUtils
    {
        #region Fields

        // Android's own connectivity check: HTTP 204 when the network reaches the internet.
        private const string k_internetProbeUrl = "http://connectivitycheck.gstatic.com/generate_204";
        private const int k_internetProbeTimeout = 1500;
        private const string k_unknownSsid = "<unknown ssid>";

        private static readonly object ms_locker = new object();
        private static readonly List<Network> ms_wifiNetworks = new List<Network>();
        private static bool ms_callbackRegistered;

        #endregion

        #region Connection to a WiFi network

        /// <summary>
        /// Whether the phone is on the WiFi network whose SSID satisfies the predicate: by the SSID of the current
        /// connection when Android tells it, otherwise (no location permission) by reaching <paramref name="ip"/>
        /// through the network that <paramref name="networkIfNotConnectedOrNull"/> gives (null: none).
        /// </summary>
        public static bool IsConnectedToWiFiNetwork(Func<string, bool> ssidPredicate, string ip, int timeout, Func<Network> networkIfNotConnectedOrNull)
        {
            var ssid = _CurrentSsid();
            if (ssid != null)
            {
                return ssidPredicate(ssid);
            }

            var network = networkIfNotConnectedOrNull();
            return network != null && _HttpStatus(network, "http://" + ip + "/", timeout) != null;
        }

        private static string _CurrentSsid()
        {
            var wifiManager = (WifiManager)Application.Context.GetSystemService(Context.WifiService);
            if (wifiManager == null || !wifiManager.IsWifiEnabled || wifiManager.ConnectionInfo == null)
            {
                return null;
            }

            var ssid = (wifiManager.ConnectionInfo.SSID ?? string.Empty).Trim().Trim('"');
            if (ssid.Length == 0 || ssid == k_unknownSsid)
            {
                return null;
            }

            return ssid;
        }

        #endregion

        #region Network without internet

        /// <summary>
        /// The first WiFi network that is not a captive portal and does not reach the internet (a device's access
        /// point), or null. The networks are those of <paramref name="networksProvider"/>, or by default the WiFi
        /// networks Android has told available since the first call.
        /// </summary>
        public static Network FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet(Func<IEnumerable<Network>> networksProvider = null)
        {
            var networks = networksProvider != null ? networksProvider() : _WiFiNetworks();

            foreach (var network in networks.ToArray())
            {
                // 204: the internet; another answer: a captive portal; no answer: no internet.
                if (_HttpStatus(network, k_internetProbeUrl, k_internetProbeTimeout) == null)
                {
                    return network;
                }
            }

            return null;
        }

        private static IEnumerable<Network> _WiFiNetworks()
        {
            lock (ms_locker)
            {
                if (!ms_callbackRegistered)
                {
                    ms_callbackRegistered = true;
                    var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
                    var request = new NetworkRequest.Builder().AddTransportType(TransportType.Wifi).Build();
                    connectivityManager.RegisterNetworkCallback(request, new WiFiNetworkCallback());
                }

                return ms_wifiNetworks.ToArray();
            }
        }

        private class WiFiNetworkCallback : ConnectivityManager.NetworkCallback
        {
            public override void OnAvailable(Network network)
            {
                base.OnAvailable(network);
                lock (ms_locker)
                {
                    ms_wifiNetworks.Add(network);
                }
            }

            public override void OnLost(Network network)
            {
                base.OnLost(network);
                lock (ms_locker)
                {
                    ms_wifiNetworks.RemoveAll(x => x.NetworkHandle == network.NetworkHandle);
                }
            }
        }

        #endregion

        /// <summary>The HTTP status of a GET of the URL through the network, or null when nothing answers in time.</summary>
        private static int? _HttpStatus(Network network, string url, int timeout)
        {
            try
            {
                var connection = (HttpURLConnection)network.OpenConnection(new URL(url));
                connection.ConnectTimeout = timeout;
                connection.ReadTimeout = timeout;
                connection.Connect();
                return (int)connection.ResponseCode;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
