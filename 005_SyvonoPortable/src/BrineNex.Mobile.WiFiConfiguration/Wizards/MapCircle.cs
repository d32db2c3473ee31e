namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// A marker of the map of the wizard: a point and its radius in metres.
    /// </summary>
    public class MapCircle
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Radius { get; set; }
    }
}
