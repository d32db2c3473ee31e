/*
 * Gives a fixed access point SSID for Wi-Fi configuration. The class holds no state and returns
 * the same string on every call.
 */
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

using QuanoLin.Mobile.Core.Infrastructure;
using BrineNex.Common.TimeProg;
using BrineNex.Mobile.WiFiConfiguration;


namespace QuanoLin.Mobile.Core.Configuration
{
    public class WiFiConfigSettings : IWiFiConfigSettings
    {
        #region IWiFiConfigSettings implementation

        public string RemoteGwThermoAccessPointSsid
        {
            get { return "Remote GW Thermo"; }
        }

        #endregion
    }
}
