namespace BrineNex.Mobile.WiFiConfiguration.Wizards
{
    /// <summary>
    /// The area the map of the wizard shows first (the user's country).
    /// </summary>
    public class MapCameraBounds
    {
        public double NeLatitude { get; set; }
        public double NeLongitude { get; set; }
        public double SwLatitude { get; set; }
        public double SwLongitude { get; set; }
    }
}
