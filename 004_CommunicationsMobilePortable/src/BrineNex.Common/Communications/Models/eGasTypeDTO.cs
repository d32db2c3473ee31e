namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The type of gas a plant burns (values 0..4), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eGasTypeDTO
    {
    }
}
