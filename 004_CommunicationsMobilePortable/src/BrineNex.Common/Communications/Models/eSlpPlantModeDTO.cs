namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The plant mode of an Slp plant.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eSlpPlantMode, so EnumMapper maps the two by name.
    /// </remarks>
    public enum eSlpPlantModeDTO
    {
        Program = 1,
        Manual = 2
    }
}
