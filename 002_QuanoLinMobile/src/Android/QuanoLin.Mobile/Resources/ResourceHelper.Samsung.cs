/*
 * Maps a chart period and a zero-based label position to an integer view identifier, so callers
 * can find the label view for slot idx under the current period. ChartLabelViewId picks one of
 * four per-period lookups. Each lookup is a fixed switch that throws ArgumentOutOfRangeException
 * for any position it does not list, so callers must keep idx within the chosen period's range.
 */
using QuanoLin.Mobile.Entities;
using System;


namespace QuanoLin.Mobile.Resources
{
    public static class ResourceHelper
    { 
        /// <summary>
        /// Day accepts idx 0 to 11, Week 0 to 6, and Month and Year only 0 and 1; any other enum
        /// value throws, naming sequencePeriod. For example, Week with idx 3 yields
        /// Resource.Id.gTop3, while Week with idx 7 throws from DayWeekLabelViewId.
        /// </summary>
        public static int ChartLabelViewId(int idx, eSequencePeriod sequencePeriod)
        {
            switch (sequencePeriod)
            {
                case eSequencePeriod.Day: return DayHourLabelViewId(idx);
                case eSequencePeriod.Week: return DayWeekLabelViewId(idx);
                case eSequencePeriod.Month: return DayMonthLabelViewId(idx);
                case eSequencePeriod.Year: return MonthYearLabelViewId(idx);
                default:
                    throw new ArgumentOutOfRangeException(nameof(sequencePeriod));
            }
        }
        /// <summary>
        /// Seven slots, 0 to 6; a negative idx also lands in default and throws.
        /// </summary>
        public static int DayWeekLabelViewId(int idx)
        {
            switch (idx)
            {
                case 0: return Resource.Id.gTop0;
                case 1: return Resource.Id.gTop1;
                case 2: return Resource.Id.gTop2;
                case 3: return Resource.Id.gTop3;
                case 4: return Resource.Id.gTop4;
                case 5: return Resource.Id.gTop5;
                case 6: return Resource.Id.gTop6;
                default:
                    throw new ArgumentOutOfRangeException(nameof(idx));
            }
        }
        /// <summary>
        /// Twelve slots, 0 to 11; idx 12 throws.
        /// </summary>
        public static int DayHourLabelViewId(int idx)
        {
            switch (idx)
            {
                case 0: return Resource.Id.txtChartBottom0;
                case 1: return Resource.Id.txtChartBottom1;
                case 2: return Resource.Id.txtChartBottom2;
                case 3: return Resource.Id.txtChartBottom3;
                case 4: return Resource.Id.txtChartBottom4;
                case 5: return Resource.Id.txtChartBottom5;
                case 6: return Resource.Id.txtChartBottom6;
                case 7: return Resource.Id.txtChartBottom7;
                case 8: return Resource.Id.txtChartBottom8;
                case 9: return Resource.Id.txtChartBottom9;
                case 10: return Resource.Id.txtChartBottom10;
                case 11: return Resource.Id.txtChartBottom11;
                default:
                    throw new ArgumentOutOfRangeException(nameof(idx));
            }
        }
        public static int DayMonthLabelViewId(int idx)
        {
            switch (idx)
            {
                // Returns integer literals rather than Resource.Id members, and has only two valid
                // positions.
                case 0: return 2131165414;
                case 1: return 2131165485;
                default:
                    throw new ArgumentOutOfRangeException(nameof(idx));
            }
        }
        public static int MonthYearLabelViewId(int idx)
        {
            switch (idx)
            {
                // Same two-position shape as DayMonthLabelViewId, with its own literals.
                case 0: return 2131165413;
                case 1: return 2131165484;
                default:
                    throw new ArgumentOutOfRangeException(nameof(idx));
            }
        }

    }
}
