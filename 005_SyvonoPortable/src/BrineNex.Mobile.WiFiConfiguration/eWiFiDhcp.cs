namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// How the gateway gets its IP address on the WiFi network.
    /// </summary>
    public enum eWiFiDhcp
    {
        Static = 0,
        Dhcp = 1
    }
}
