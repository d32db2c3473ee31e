namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The state of the heat pump of an Slp plant.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eSlpHpState, so EnumMapper maps the two by name.
    /// </remarks>
    public enum eSlpHpStateDTO
    {
        Idle = 1,
        Heating = 2,
        AntilegionellaOn = 3,
        AntifreezeOn = 4
    }
}
