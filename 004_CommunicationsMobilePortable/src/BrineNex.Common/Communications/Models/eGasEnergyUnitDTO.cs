namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The energy unit gas is priced in (values 0..7), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eGasEnergyUnitDTO
    {
    }
}
