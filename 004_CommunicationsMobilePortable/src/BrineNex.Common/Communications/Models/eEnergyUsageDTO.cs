namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// An energy usage whose consumption sequences a report asks for (values 1..19).
    /// </summary>
    /// <remarks>
    /// Named where the code names it; a usage has the value of the sequence kind of the same name.
    /// </remarks>
    public enum eEnergyUsageDTO
    {
        KwhConsumption = 2,
        ElConsumption = 9,
        GasConsumption = 10
    }
}
