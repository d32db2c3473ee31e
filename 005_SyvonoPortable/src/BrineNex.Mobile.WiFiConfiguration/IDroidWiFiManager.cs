namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The WiFi manager of an Android phone (the platform's own, as opposed to the fake one).
    /// </summary>
    public interface IDroidWiFiManager
    {
    }
}
