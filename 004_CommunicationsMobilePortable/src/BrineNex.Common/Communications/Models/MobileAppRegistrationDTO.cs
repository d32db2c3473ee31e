namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// What the app sends to receive the cloud's push notifications on this phone.
    /// </summary>
    public class MobileAppRegistrationDTO
    {
        public string AppId { get; set; }

        public string AppVersion { get; set; }

        public string CloudRegistrationId { get; set; }

        public eMobileOperatingSystemDTO OperatingSystem { get; set; }

        public string DeviceUniqueId { get; set; }

        public string SystemLanguage { get; set; }
    }
}
