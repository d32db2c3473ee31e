namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A measurement system (values 0..1), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eMeasurementSystemDTO
    {
    }
}
