using UtilsLite.Patterns;
using UtilsLite.Wizards;

namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The access point that an unconfigured gateway opens.
    /// </summary>
    public static class AccessPoint
    {
        private static readonly Injectable<IWiFiManager> ms_wiFiManager = new Injectable<IWiFiManager>();

        /// <summary>
        /// Whether the phone is connected to the access point of a gateway; null when the SSID cannot be read.
        /// </summary>
        public static bool? IsRemoteGwThermo(WizardContext context)
        {
            var prefix = WizardContextHelper.RemoteGwThermoAccessPointSsid(context);
            var ssid = ms_wiFiManager._.CurrentSsid();
            if (string.IsNullOrEmpty(ssid) || string.IsNullOrEmpty(prefix))
            {
                return null;
            }
            return ssid.Trim('"').StartsWith(prefix);
        }
    }
}
