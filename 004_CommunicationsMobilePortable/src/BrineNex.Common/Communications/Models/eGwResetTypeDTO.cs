namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// What a reset of a gateway wipes (values 1..6).
    /// </summary>
    public enum eGwResetTypeDTO
    {
        GswUiResetAndTunings = 1,
        PlanctHardResetWithAlarmsAndSchedulesAndStatistics = 2
    }
}
