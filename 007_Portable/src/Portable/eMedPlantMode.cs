/*
 * Five mode codes, 1 to 5, stored as text. The remaining names are aliases, so for example Low,
 * Time and P1 all equal 2.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eMedPlantMode
    {
        Manual = 1,
        P1 = 2,
        P2 = 3,
        P1P2 = 4,
        Program = 5,
        Low = P1,
        Medium = P2,
        High = P1P2,
        Auto = Program,
        Time = P1,
        Temperature = P2,
        Weather = P1P2,
        Eco = Manual,
        On = Program,
        WinterWeeklyProg = Program
    }
}
