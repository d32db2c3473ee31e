namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The id of a time programme of a plant.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.eProgId, so EnumMapper maps the two by name.
    /// eProgIdCirculationPump_Slp names the one programme of an Slp plant (its hot water one).
    /// </remarks>
    public enum eProgIdDTO
    {
        ChZn1 = 1,
        ChZn2 = 2,
        ChZn3 = 3,
        ChZn4 = 4,
        ChZn5 = 5,
        ChZn6 = 6,
        Dhw = 7,
        Extra = 8,
        CoolZn1 = 9,
        CoolZn2 = 10,
        CoolZn3 = 11,
        CoolZn4 = 12,
        CoolZn5 = 13,
        CoolZn6 = 14,
        Extra1 = 15,
        Extra2 = 16,
        eProgIdCirculationPump_Slp = Dhw
    }
}
