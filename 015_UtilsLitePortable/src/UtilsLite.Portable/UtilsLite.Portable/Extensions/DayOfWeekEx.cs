namespace UtilsLite.Extensions
{
    using System;
    using System.Globalization;

    public static class DayOfWeekEx
    {
        /// <summary>First letter of the day's name in <paramref name="culture"/>, upper case ("M" for Monday).</summary>
        public static string OneLetterDayOfWeek(this DayOfWeek self, CultureInfo culture)
        {
            return culture.DateTimeFormat.GetDayName(self).Substring(0, 1).ToUpper(culture);
        }

        public static string OneLetterDayOfWeek(this CultureInfo self, DayOfWeek dayOfWeek)
        {
            return dayOfWeek.OneLetterDayOfWeek(self);
        }
    }
}
