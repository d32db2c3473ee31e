/*
 * Chart period commands, values 0 to 3, from 24 hours up to 365 days.
 */
namespace QuanoLin.Mobile.Presentation.Reports
{
    public enum eChartCmdId
    {
        Set24HoursPeriod,

        Set7DaysPeriod,

        Set30DaysPeriod,

        Set365DayPeriod
    }
}
