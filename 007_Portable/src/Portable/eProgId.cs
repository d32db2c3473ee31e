/*
 * Program slot IDs 1 to 16, stored as text; the circulation-pump alias shares the value 7 with
 * Dhw.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eProgId
    {
        ChZn1 = 1,
        ChZn2,
        ChZn3,
        ChZn4,
        ChZn5,
        ChZn6,
        Dhw,
        Extra,
        CoolZn1,
        CoolZn2,
        CoolZn3,
        CoolZn4,
        CoolZn5,
        CoolZn6,
        Extra1,
        Extra2,
        eProgIdCirculationPump_Slp = Dhw
    }
}
