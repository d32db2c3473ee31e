namespace BrineNex.Mobile.WiFiConfiguration
{
    public interface IWiFiManager
    {
        /// <summary>
        /// The IP address of the gateway of the WiFi network the phone is connected to.
        /// </summary>
        string CurrentGateway();

        void EndScanWiFiNetworks();

        /// <summary>
        /// The SSID of the WiFi network the phone is connected to; null when it cannot be read.
        /// </summary>
        string CurrentSsid();
    }
}
