using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The request the WiFi wizard sends to register a gateway to the user: its serial, the plant's name and where
    /// it stands (the geonames the user chose, the address and, when put on the map, the coordinates).
    /// </summary>
    [DataContract]
    public class GwRegistrationRequestDTO
    {
        [DataMember(Name = "gwSerial")]
        public string GatewaySerial { get; set; }

        [DataMember(Name = "plantName")]
        public string PlantName { get; set; }

        [DataMember(Name = "location")]
        public LocationDTO Location { get; set; }
    }
}
