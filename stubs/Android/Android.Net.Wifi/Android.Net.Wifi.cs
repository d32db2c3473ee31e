// Stand-in for Android.Net.Wifi (Android platform): the phone's WiFi, on and connected to the network of
// QuanoLin.AndroidStandIn.Host.ConnectedWifi; a scan finds the networks of Host.ScanWifi, and enabling a configured network
// connects the phone to it.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Net;
using QuanoLin.AndroidStandIn;

namespace Android.Net.Wifi
{
    public enum KeyManagementType
    {
        None = 0,
    }

    public class WifiConfiguration : Java.Lang.Object
    {
        public string Ssid { get; set; }

        public int NetworkId { get; set; } = -1;

        public Java.Util.BitSet AllowedKeyManagement { get; } = new Java.Util.BitSet();
    }

    public class WifiInfo : Java.Lang.Object
    {
        internal WifiInfo(string ssid)
        {
            SSID = ssid;
        }

        /// <summary>The network's name in double quotes, as Android gives it.</summary>
        public string SSID { get; }

        /// <summary>The access point's MAC: the stand-in's networks have none to give, so it answers as Android does to an app
        /// that may not see it (null while not connected).</summary>
        public string BSSID
        {
            get { return SSID.StartsWith("\"") ? "02:00:00:00:00:00" : null; }
        }
    }

    public class ScanResult : Java.Lang.Object
    {
        internal ScanResult(string ssid)
        {
            Ssid = ssid;
        }

        public string Ssid { get; }
    }

    public class WifiManager : Java.Lang.Object
    {
        public const string ScanResultsAvailableAction = "android.net.wifi.SCAN_RESULTS";

        private readonly List<WifiConfiguration> m_configured = new List<WifiConfiguration>();

        internal WifiManager()
        {
        }

        public bool IsWifiEnabled { get; private set; } = true;

        public bool SetWifiEnabled(bool enabled)
        {
            IsWifiEnabled = enabled;
            return true;
        }

        public WifiInfo ConnectionInfo
        {
            get { return new WifiInfo(Host.ConnectedWifi == null ? "<unknown ssid>" : "\"" + Host.ConnectedWifi + "\""); }
        }

        public DhcpInfo DhcpInfo { get; } = new DhcpInfo();

        public IList<WifiConfiguration> ConfiguredNetworks
        {
            get { return m_configured.ToArray(); }
        }

        public IList<ScanResult> ScanResults
        {
            get { return Host.ScanWifi().Select(x => new ScanResult(x)).ToArray(); }
        }

        public int AddNetwork(WifiConfiguration config)
        {
            config.NetworkId = m_configured.Count + 1;
            m_configured.Add(config);
            return config.NetworkId;
        }

        public bool EnableNetwork(int netId, bool attemptConnect)
        {
            var config = m_configured.FirstOrDefault(x => x.NetworkId == netId);
            if (config == null)
            {
                return false;
            }
            if (attemptConnect)
            {
                Host.JoinWifi(config.Ssid.Trim('"'));
            }
            return true;
        }

        public bool SaveConfiguration()
        {
            return true;
        }

        /// <summary>Scans: the registered receivers get ScanResultsAvailableAction after the current work.</summary>
        public bool StartScan()
        {
            Context.Deliver(Host.Application, new Intent(ScanResultsAvailableAction));
            return true;
        }
    }
}
