using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The phone a mobile device event comes from.
    /// </summary>
    [DataContract]
    public class MobileDeviceInfoDTO
    {
        [DataMember(Name = "man")]
        public string Manufacturer { get; set; }

        [DataMember(Name = "model")]
        public string Model { get; set; }

        [DataMember(Name = "osVer")]
        public string OperatingSystemVersion { get; set; }
    }
}
