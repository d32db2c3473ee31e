namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A mobile device event (value 1), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eMobileDeviceEventDTO
    {
    }
}
