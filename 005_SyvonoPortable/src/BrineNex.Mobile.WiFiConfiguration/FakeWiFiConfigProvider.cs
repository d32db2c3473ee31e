/*
 * Gives canned WiFi configurations for the two gateway models, which differ only in serial, MAC
 * address and family name; each call builds a new object, so a caller may change it freely.
 */
using System.Collections.Generic;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The WiFi configurations that the fake configuration manager gives, as the two gateway models send them.
    /// </summary>
    public class FakeWiFiConfigProvider
    {
        public WiFiConfig Rem2()
        {
            return _Config("REM2-0000000001", "00:11:22:33:44:01", "REM2");
        }

        public WiFiConfig Rem3()
        {
            return _Config("REM3-0000000001", "00:11:22:33:44:02", "REM3");
        }

        /// <summary>
        /// Options, AuthList and RssiList line up by index, so AuthFor of the third SSID gives
        /// AUTH_OPEN and the first, at -40, has the strongest signal.
        /// </summary>
        private static WiFiConfig _Config(string serial, string macAddress, string familyName)
        {
            var ssid = new WiFiCfgOption<string>();
            ssid.AddOption("HomeNetwork");
            ssid.AddOption("OfficeNetwork");
            ssid.AddOption("OpenNetwork");

            return new WiFiConfig
            {
                Ssid = ssid,
                AuthList = new List<eWiFiAuth> { eWiFiAuth.AUTH_WPA2, eWiFiAuth.AUTH_WPA_WPA2, eWiFiAuth.AUTH_OPEN },
                RssiList = new List<double> { -40, -70, -85 },
                Dhcp = new WiFiCfgOption<eWiFiDhcp> { Value = eWiFiDhcp.Dhcp },
                WepAuth = new WiFiCfgOption<eWepAuth> { Value = eWepAuth.Open },
                Key = "0",
                GatewaySerial = serial,
                GatewayMacAddress = macAddress,
                FamilyName = familyName
            };
        }
    }
}
