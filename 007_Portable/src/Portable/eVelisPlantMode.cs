/*
 * Mode codes stored as text. The base values are 1, 2, 5, 8, 9 and 10, with no member at 0.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eVelisPlantMode
    {
        Manual = 1,
        DailyProg = 2,
        WeeklyProg = 5,
        Night = 8,
        /// <summary>
        /// Names from here to WinterContinuous are aliases of 1, 2, 5 or 8; ThirdPartyControl and
        /// Shower add the new codes 9 and 10.
        /// </summary>
        ManualShowers = Manual,
        NightMode = Night,
        TimeProgram = WeeklyProg,
        ProgramNotActivable = DailyProg,
        Automatic = WeeklyProg,
        ManualECO = Manual,
        OneShot = Manual,
        Timed = DailyProg,
        Smart = WeeklyProg,
        Boost = DailyProg,
        GoodNight = WeeklyProg,
        Timer = WeeklyProg,
        WinterWeeklyProg = WeeklyProg,
        WinterContinuous = DailyProg,
        ThirdPartyControl = 9,
        Shower = 10
    }
}
