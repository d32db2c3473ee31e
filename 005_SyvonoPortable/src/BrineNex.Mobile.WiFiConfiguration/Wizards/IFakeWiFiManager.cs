namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// A WiFi manager whose outcomes a tester sets (from the mobile debug properties of the cloud).
    /// </summary>
    public interface IFakeWiFiManager
    {
        bool GatewayMacAddressRetrieved { get; set; }

        bool AccessPointFound { get; set; }

        bool ConnectionToAccessPointSucceeded { get; set; }
    }
}
