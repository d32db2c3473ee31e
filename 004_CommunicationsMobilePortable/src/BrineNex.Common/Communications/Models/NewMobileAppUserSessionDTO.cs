/*
 * The data contract opens an app session with keys equal to the property names. It carries the
 * user, their country, the time zone offset, and the app and OS identity.
 */
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The session a signed-in user opens with the app.
    /// </summary>
    [DataContract]
    public class NewMobileAppUserSessionDTO
    {
        /// <summary>
        /// The offset is a count of seconds, so a zone at +02:00 is sent as 7200 and one at -05:00
        /// as -18000.
        /// </summary>
        [DataMember(Name = "TimeZoneOffsetAsSeconds")]
        public int TimeZoneOffsetAsSeconds { get; set; }

        [DataMember(Name = "UserId")]
        public string UserId { get; set; }

        [DataMember(Name = "UserCountry")]
        public string UserCountry { get; set; }

        /// <summary>
        /// The operating system is sent as the eMobileOperatingSystemDTO enum, while its version is
        /// a separate free-text string.
        /// </summary>
        [DataMember(Name = "MobileOperatingSystem")]
        public eMobileOperatingSystemDTO MobileOperatingSystem { get; set; }

        [DataMember(Name = "AppId")]
        public string AppId { get; set; }

        [DataMember(Name = "AppVersion")]
        public string AppVersion { get; set; }

        [DataMember(Name = "MobileOperatingSystemVersion")]
        public string MobileOperatingSystemVersion { get; set; }

        [DataMember(Name = "DeviceUuid")]
        public string DeviceUuid { get; set; }
    }
}
