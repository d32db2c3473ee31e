namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The kind of a function curve step.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eFuncStepType, so EnumMapper maps the two by name.
    /// </remarks>
    public enum eFuncStepTypeDTO
    {
        WheTemperatureVsShowers = 0
    }
}
