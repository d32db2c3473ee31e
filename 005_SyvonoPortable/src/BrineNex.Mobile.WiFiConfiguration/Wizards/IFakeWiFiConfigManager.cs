namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// A WiFi configuration manager whose download outcome and configuration a tester sets.
    /// </summary>
    public interface IFakeWiFiConfigManager
    {
        WiFiConfig MockConfig { get; set; }

        bool DownloadSucceeded { get; set; }
    }
}
