/*
 * Maps a network's authentication to the form written for a hidden network, where WEP splits into
 * open and shared key.
 */
namespace BrineNex.Mobile.WiFiConfiguration
{
    public static class WiFiAuthExtensions
    {
        /// <summary>The authentication to write for a hidden network of this authentication.</summary>
        public static eWiFiAuth4HiddenNetworks ToHidden(this eWiFiAuth self, eWepAuth wepAuth)
        {
            switch (self)
            {
                case eWiFiAuth.AUTH_WEP:
                    // The WEP mode matters only here; for every other authentication it is
                    // ignored.
                    return wepAuth == eWepAuth.SharedKey ? eWiFiAuth4HiddenNetworks.WepSharedKey : eWiFiAuth4HiddenNetworks.WepOpen;
                case eWiFiAuth.AUTH_WPA:
                    return eWiFiAuth4HiddenNetworks.Wpa;
                case eWiFiAuth.AUTH_WPA2:
                    return eWiFiAuth4HiddenNetworks.Wpa2;
                case eWiFiAuth.AUTH_WPA_WPA2:
                    return eWiFiAuth4HiddenNetworks.WpaWpa2;
                // Any other value, AUTH_OPEN included, is written as open.
                default:
                    return eWiFiAuth4HiddenNetworks.Open;
            }
        }
    }
}
