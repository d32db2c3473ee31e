using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The circle around a plant that the geofence watches.
    /// </summary>
    [DataContract]
    public class GeofenceConfigDTO
    {
        [DataMember(Name = "lat")]
        public double Latitude { get; set; }

        [DataMember(Name = "lng")]
        public double Longitude { get; set; }

        [DataMember(Name = "radius")]
        public double Radius { get; set; }
    }
}
