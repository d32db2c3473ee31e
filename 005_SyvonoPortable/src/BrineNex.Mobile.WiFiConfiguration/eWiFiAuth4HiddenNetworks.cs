namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The authentication written to the gateway for a hidden network, which it cannot detect by itself.
    /// </summary>
    public enum eWiFiAuth4HiddenNetworks
    {
        Open = 0,
        WepOpen = 1,
        WepSharedKey = 2,
        Wpa = 3,
        Wpa2 = 4,
        WpaWpa2 = 5
    }
}
