/*
 * Reports a phone event under short JSON keys. It joins the device id, the event kind, its
 * arguments as text, the app and OS identity, the device details and the user name.
 */
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// An event of the phone that the app reports to the cloud.
    /// </summary>
    [DataContract]
    public class MobileDeviceEventDTO
    {
        [DataMember(Name = "uniqueId")]
        public string MobileDeviceId { get; set; }

        [DataMember(Name = "event")]
        public eMobileDeviceEventDTO Event { get; set; }

        /// <summary>
        /// This is a string payload, not System.EventArgs, so the arguments travel as text whose
        /// format depends on the event.
        /// </summary>
        [DataMember(Name = "args")]
        public string EventArgs { get; set; }

        [DataMember(Name = "appId")]
        public string AppId { get; set; }

        [DataMember(Name = "appVersion")]
        public string AppVersion { get; set; }

        [DataMember(Name = "os")]
        public eMobileOperatingSystemDTO MobileOperatingSystem { get; set; }

        /// <summary>
        /// The device details are sent as a nested MobileDeviceInfoDTO object.
        /// </summary>
        [DataMember(Name = "deviceInfo")]
        public MobileDeviceInfoDTO MobileDeviceInfo { get; set; }

        [DataMember(Name = "userName")]
        public string UserName { get; set; }
    }
}
