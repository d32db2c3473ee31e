namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// How the cloud tells the fake WiFi managers of a debug build each step of the WiFi wizard shall end.
    /// </summary>
    public class MobileDebugPropertiesDTO
    {
        public bool AccessPointFound { get; set; }

        public bool ConnectionToAccessPointSucceeded { get; set; }

        public bool GatewayMacRetrieved { get; set; }

        /// <summary>
        /// Which mock configuration the gateway hands out ("rem2", "rem3"), none when another value.
        /// </summary>
        public string DownloadedWiFiConfig { get; set; }

        public bool GatewayRegistrationSucceeded { get; set; }
    }
}
