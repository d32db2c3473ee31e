namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The address found at a point of the map.
    /// </summary>
    public class ReverseGeocodingResultDTO
    {
        public string CountryCode { get; set; }

        public string Admin1 { get; set; }

        public string Admin2 { get; set; }

        public string City { get; set; }

        public string Street { get; set; }

        public string StreetNo { get; set; }

        public string PostalCode { get; set; }
    }
}
