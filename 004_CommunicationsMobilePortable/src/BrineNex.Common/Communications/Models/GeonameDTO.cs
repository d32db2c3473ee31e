namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A geonames place: a country division or a city.
    /// </summary>
    public class GeonameDTO
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
