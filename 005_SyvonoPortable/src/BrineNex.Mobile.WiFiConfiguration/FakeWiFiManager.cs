using BrineNex.Mobile.WiFiConfiguration.Wizards;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// A WiFi manager for tests of the wizard without a gateway: the phone is on the gateway's access point
    /// when it was found and the connection succeeded.
    /// </summary>
    public class FakeWiFiManager : IWiFiManager, IFakeWiFiManager
    {
        private const string k_homeSsid = "HomeNetwork";
        private const string k_gatewayIp = "192.168.1.1";

        private readonly string m_accessPointSsid;

        public FakeWiFiManager(string accessPointSsid)
        {
            m_accessPointSsid = accessPointSsid;
            AccessPointFound = true;
            ConnectionToAccessPointSucceeded = true;
            GatewayMacAddressRetrieved = true;
        }

        public bool GatewayMacAddressRetrieved { get; set; }

        public bool AccessPointFound { get; set; }

        public bool ConnectionToAccessPointSucceeded { get; set; }

        public string CurrentSsid()
        {
            return AccessPointFound && ConnectionToAccessPointSucceeded ? m_accessPointSsid : k_homeSsid;
        }

        public string CurrentGateway()
        {
            return k_gatewayIp;
        }

        public void EndScanWiFiNetworks()
        {
        }
    }
}
