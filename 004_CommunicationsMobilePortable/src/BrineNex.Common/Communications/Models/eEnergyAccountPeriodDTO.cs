namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// An energy account period (values 1..4), as the wire carries it.
    /// </summary>
    /// <remarks>
    /// The values are those EnumHelperLoader registers; the code names none of them.
    /// </remarks>
    public enum eEnergyAccountPeriodDTO
    {
    }
}
