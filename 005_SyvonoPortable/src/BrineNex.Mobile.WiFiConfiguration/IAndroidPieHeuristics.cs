namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// Used when Android 9 hides the SSID of the current access point.
    /// </summary>
    public interface IAndroidPieHeuristics
    {
        /// <summary>
        /// Whether the phone is connected to the access point of an unconfigured gateway when the SSID cannot be read
        /// (Android 9 hides it without the location permission); null when it cannot tell.
        /// </summary>
        bool? IsConnectedToRemoteGwThermoAccessPoint();
    }
}
