namespace UtilsLite.Extensions
{
    using System;
    using System.Globalization;

    public static class TimeSpanEx
    {
        /// <summary>
        /// The (absolute) span as a short time of day in <paramref name="culture"/>; without a culture the invariant
        /// "HH:mm" (the offset of an ISO 8601 time stamp).
        /// </summary>
        public static string ToShortTimeString(this TimeSpan self, CultureInfo culture = null)
        {
            return DateTime.MinValue.Add(self.Duration()).ToString("t", culture ?? CultureInfo.InvariantCulture);
        }
    }
}
