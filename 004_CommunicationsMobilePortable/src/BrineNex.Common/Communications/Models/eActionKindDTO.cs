namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// An action kind (values 1..24), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eActionKindDTO
    {
    }
}
