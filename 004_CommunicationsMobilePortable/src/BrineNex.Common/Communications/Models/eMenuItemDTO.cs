namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A menu item (values 1..131 and 133..274), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eMenuItemDTO
    {
    }
}
