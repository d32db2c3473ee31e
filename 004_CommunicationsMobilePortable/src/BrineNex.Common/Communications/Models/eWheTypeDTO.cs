namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The kind of water heater of a plant.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eWheType, so EnumMapper maps the two by name.
    /// </remarks>
    public enum eWheTypeDTO
    {
        Velis = 1,
        SuperEfficient = 2,
        Med = 3,
        SplitLongPipe = 4,
        Andris = 5,
        PowerRussis = 6
    }
}
