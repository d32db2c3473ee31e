/*
 * Holds a country's map rectangle as its north-east and south-west corners, together with the
 * point of its marker. All the values are doubles under short JSON keys.
 */
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The map rectangle of a country and where its marker goes.
    /// </summary>
    [DataContract]
    public class GmapsCountryBoundsDTO
    {
        /// <summary>
        /// The country code identifies which country these bounds belong to.
        /// </summary>
        [DataMember(Name = "country")]
        public string CountryCode { get; set; }

        [DataMember(Name = "neLat")]
        public double NeLatitude { get; set; }

        [DataMember(Name = "neLng")]
        public double NeLongitude { get; set; }

        [DataMember(Name = "swLat")]
        public double SwLatitude { get; set; }

        [DataMember(Name = "swLng")]
        public double SwLongitude { get; set; }

        /// <summary>
        /// The marker point is given separately from the rectangle and need not be its centre.
        /// </summary>
        [DataMember(Name = "markerLat")]
        public double MarkerLatitude { get; set; }

        [DataMember(Name = "markerLng")]
        public double MarkerLongitude { get; set; }
    }
}
