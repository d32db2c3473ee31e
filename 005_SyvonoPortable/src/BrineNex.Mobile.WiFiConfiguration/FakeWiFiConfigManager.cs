using System.Threading.Tasks;
using BrineNex.Mobile.WiFiConfiguration.Wizards;
using UtilsLite;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// A WiFi configuration manager for tests of the wizard without a gateway: the download gives
    /// <see cref="MockConfig"/> when it is set to succeed; the upload makes the written configuration the current one.
    /// </summary>
    public class FakeWiFiConfigManager : IWiFiConfigManager, IFakeWiFiConfigManager
    {
        private WiFiConfig m_currentConfig;

        public FakeWiFiConfigManager()
        {
            MockConfig = new FakeWiFiConfigProvider().Rem2();
            DownloadSucceeded = true;
        }

        public WiFiConfig MockConfig { get; set; }

        public bool DownloadSucceeded { get; set; }

        public Task<IResultInfo<Null>> Download(string url, int maxAttempts = 3, int timeout = 5000)
        {
            if (!DownloadSucceeded || MockConfig == null)
            {
                return Task.FromResult(ResultInfo.Failure("Fake download failed"));
            }
            m_currentConfig = MockConfig.Clone();
            return Task.FromResult(ResultInfo.Success());
        }

        public void Upload(string url, WiFiConfig config, bool isHiddenNetwork)
        {
            m_currentConfig = config.Clone();
        }

        public WiFiConfig CurrentConfig
        {
            get { return m_currentConfig == null ? new WiFiConfig() : m_currentConfig.Clone(); }
        }
    }
}
