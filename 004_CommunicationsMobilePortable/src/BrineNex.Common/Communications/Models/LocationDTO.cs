/*
 * Describes a location as a data contract with short JSON keys. The geonames levels come in pairs
 * of an id and a name (adm1, adm2 and city), followed by the address, the postal code and the
 * coordinates.
 */
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// Where a plant stands: geonames hierarchy, address and coordinates.
    /// </summary>
    [DataContract]
    public class LocationDTO
    {
        [DataMember(Name = "country")]
        public string CountryCode { get; set; }

        [DataMember(Name = "addr")]
        public string Address { get; set; }

        [DataMember(Name = "cityName")]
        public string CityName { get; set; }

        /// <summary>
        /// The geonames ids are long, like GeonameDTO.Id, so that the place the user picked can be
        /// stored here as it is.
        /// </summary>
        [DataMember(Name = "city")]
        public long CityId { get; set; }

        [DataMember(Name = "adm1Name")]
        public string Admin1Name { get; set; }

        [DataMember(Name = "adm1")]
        public long Admin1Id { get; set; }

        [DataMember(Name = "adm2Name")]
        public string Admin2Name { get; set; }

        [DataMember(Name = "adm2")]
        public long Admin2Id { get; set; }

        [DataMember(Name = "postalCode")]
        public string PostalCode { get; set; }

        /// <summary>
        /// The latitude, longitude and radius are plain doubles, so a location with no coordinates
        /// carries 0 for each.
        /// </summary>
        [DataMember(Name = "lat")]
        public double Latitude { get; set; }

        [DataMember(Name = "lng")]
        public double Longitude { get; set; }

        [DataMember(Name = "radius")]
        public double Radius { get; set; }
    }
}
