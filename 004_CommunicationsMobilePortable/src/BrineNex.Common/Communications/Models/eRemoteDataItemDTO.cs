namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A remote data item (values 1..30), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eRemoteDataItemDTO
    {
    }
}
