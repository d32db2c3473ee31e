namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The operative mode of an Slp plant.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eSlpOperativeMode, so EnumMapper maps the two by name.
    /// </remarks>
    public enum eSlpOperativeModeDTO
    {
        Green = 0,
        Comfort = 1,
        Fast = 2,
        Auto = 3,
        HcHp = 4
    }
}
