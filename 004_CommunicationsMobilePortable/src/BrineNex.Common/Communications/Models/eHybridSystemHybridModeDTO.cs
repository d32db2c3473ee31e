namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A hybrid system mode (values 0..2), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eHybridSystemHybridModeDTO
    {
    }
}
