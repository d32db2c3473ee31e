namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A plant's place as the user picked it on Google Maps.
    /// </summary>
    public class GoogleMapsDataDTO
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string CountryCode { get; set; }

        public string Adm1 { get; set; }

        public string Adm2 { get; set; }

        public string City { get; set; }

        public string PostalCode { get; set; }

        public string Street { get; set; }
    }
}
