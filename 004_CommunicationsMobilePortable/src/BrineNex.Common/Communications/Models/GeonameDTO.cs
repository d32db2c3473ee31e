namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A geonames place: a country division or a city.
    /// </summary>
    public class GeonameDTO
    {
        public long Id { get; set; }

        public string Name { get; set; }

        /// <summary>True when the division has divisions below it (an admin1 with admin2 divisions).</summary>
        public bool HasChildren { get; set; }
    }
}
