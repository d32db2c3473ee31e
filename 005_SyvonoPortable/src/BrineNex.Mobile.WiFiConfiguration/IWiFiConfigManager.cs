using System.Threading.Tasks;
using UtilsLite;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// Reads the WiFi configuration of the gateway the phone is connected to and writes it back.
    /// </summary>
    public interface IWiFiConfigManager
    {
        Task<IResultInfo<Null>> Download(string url, int maxAttempts = 3, int timeout = 5000);

        void Upload(string url, WiFiConfig config, bool isHiddenNetwork);

        /// <summary>A copy of the configuration last read (empty when none was).</summary>
        WiFiConfig CurrentConfig { get; }
    }
}
