using System.IO;

namespace BrineNex.Mobile.WiFiConfiguration
{
    public interface IWiFiConfigParser
    {
        /// <summary>The configuration the gateway sent; null when it cannot be read.</summary>
        WiFiConfig TryParse(Stream stream);
    }
}
