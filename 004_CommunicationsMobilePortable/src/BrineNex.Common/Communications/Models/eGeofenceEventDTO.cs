namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A geofence event (values 1..7), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eGeofenceEventDTO
    {
    }
}
