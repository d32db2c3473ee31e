/*
 * Four periods, 1 to 4, stored as text; all other names alias them.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eSequencePeriod
    {
        Last24Hours = 1,
        Last7Days,
        Last30Days,
        Last12Months,
        /// <summary>
        /// Each later group maps onto the same four values in order. For example, Set7DaysPeriod,
        /// res1h, Week, Daily and Days all equal 2, which is Last7Days.
        /// </summary>
        Set24HoursPeriod = Last24Hours,
        Set7DaysPeriod = Last7Days,
        Set30DaysPeriod = Last30Days,
        Set365DaysPeriod = Last12Months,
        res10m = Last24Hours,
        res1h = Last7Days,
        res3h = Last30Days,
        res10y = Last12Months,
        Day = Last24Hours,
        Week = Last7Days,
        Month = Last30Days,
        Year = Last12Months,
        Hourly = Last24Hours,
        Daily = Last7Days,
        ThirtyDayPeriod = Last30Days,
        Monthly = Last12Months,
        Hours = Last24Hours,
        Days = Last7Days,
        Weeks = Last30Days,
        Months = Last12Months
    }
}
