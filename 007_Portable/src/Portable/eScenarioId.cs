/*
 * Twelve scenario IDs, 1 to 12, stored as text, in three families: weekend-and-weekdays,
 * seven-day, and home day-and-night.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eScenarioId
    {
        WeekendAndWeekdays1 = 1,
        WeekendAndWeekdays2,
        WeekendAndWeekdays3,
        WeekendAndWeekdays4,
        WeekendAndWeekdays5,
        SevenDays1,
        SevenDays2,
        SevenDays3,
        SevenDays4,
        HomeDayAndNight1,
        HomeDayAndNight2,
        HomeDayAndNight3
    }
}
