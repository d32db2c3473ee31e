namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A weather condition (values 0..8 and 128..136), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eWeatherDTO
    {
    }
}
