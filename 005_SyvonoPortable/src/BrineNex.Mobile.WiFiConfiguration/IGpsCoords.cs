/*
 * Read-only latitude and longitude of a position, as doubles.
 */
namespace BrineNex.Mobile.WiFiConfiguration
{
    public interface IGpsCoords
    {
        double Latitude { get; }

        double Longitude { get; }
    }
}
