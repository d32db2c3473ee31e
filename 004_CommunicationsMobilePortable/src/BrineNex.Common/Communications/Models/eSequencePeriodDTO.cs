namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The period a report sequence covers.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eSequencePeriod, so EnumMapper maps the two by name.
    /// </remarks>
    public enum eSequencePeriodDTO
    {
        Last24Hours = 1,
        Last7Days = 2,
        Last30Days = 3,
        Last12Months = 4
    }
}
