namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// An error event kind (values 1..3), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eErrorEventKindDTO
    {
    }
}
