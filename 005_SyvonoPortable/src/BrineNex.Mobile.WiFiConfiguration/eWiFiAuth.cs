namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The authentication of a WiFi network, as the gateway reports it.
    /// </summary>
    public enum eWiFiAuth
    {
        AUTH_OPEN = 0,
        AUTH_WEP = 1,
        AUTH_WPA = 2,
        AUTH_WPA2 = 100,
        AUTH_WPA_WPA2 = 101,

        OPEN = AUTH_OPEN,
        WEP = AUTH_WEP
    }
}
