using System.Threading.Tasks;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The position of the phone; null when it is not known (no permission, no fix).
    /// </summary>
    public interface IGeolocationService
    {
        Task<IGpsCoords> CurrentPositionAsync();

        IGpsCoords CurrentPosition();
    }
}
