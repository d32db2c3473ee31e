namespace BrineNex.Mobile.WiFiConfiguration
{
    public interface IWiFiConfigSettings
    {
        /// <summary>
        /// The SSID (or its prefix) of the access point that an unconfigured gateway opens.
        /// </summary>
        string RemoteGwThermoAccessPointSsid { get; }
    }
}
