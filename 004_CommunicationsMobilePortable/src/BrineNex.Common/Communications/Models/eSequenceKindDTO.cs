namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// What a report sequence measures.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eSequenceKind, so EnumMapper maps the two by name.
    /// The consumption names that ReportService filters on stand for the hot water kinds of the same energy.
    /// </remarks>
    public enum eSequenceKindDTO
    {
        Ch = 1,
        Dhw = 2,
        Cool = 3,
        Solar = 4,
        ChHeatingPumpElec = 5,
        ChResistorElec = 6,
        ChBoilerGas = 7,
        DhwHeatingPumpElec = 8,
        DhwResistorElec = 9,
        DhwBoilerGas = 10,
        ChVmcElec = 18,
        CoolVmcElec = 19,
        KwhConsumption = Dhw,
        ElConsumption = DhwResistorElec,
        GasConsumption = DhwBoilerGas
    }
}
