/*
 * Callback contract that receives the SSID string when one is clicked.
 */
namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    public interface ISsidClickHandler
    {
        void OnSsidClick(string ssid);
    }
}
