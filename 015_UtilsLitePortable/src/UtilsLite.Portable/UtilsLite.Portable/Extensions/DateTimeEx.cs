namespace UtilsLite.Extensions
{
    using System;
    using System.Globalization;

    public static class DateTimeEx
    {
        #region Rounding

        /// <summary>Rounds down to the whole hour, keeping the kind.</summary>
        public static DateTime RoundToHours(this DateTime self)
        {
            return new DateTime(self.Ticks - self.Ticks % TimeSpan.TicksPerHour, self.Kind);
        }

        /// <summary>Rounds down to the whole second, keeping the kind.</summary>
        public static DateTime RoundToSeconds(this DateTime self)
        {
            return new DateTime(self.Ticks - self.Ticks % TimeSpan.TicksPerSecond, self.Kind);
        }

        public static DateTime ToKind(this DateTime self, DateTimeKind kind)
        {
            return DateTime.SpecifyKind(self, kind);
        }

        #endregion

        #region Formatting

        /// <summary>General date and long time ("G"), in <paramref name="culture"/> or the current culture.</summary>
        public static string ToGeneralLongTimeString(this DateTime self, CultureInfo culture = null)
        {
            return self.ToString("G", culture ?? CultureInfo.CurrentCulture);
        }

        /// <summary>"yyyyMMddTHHmmss": sorts as the time does and fits in a file name.</summary>
        public static string ToSortableString(this DateTime self)
        {
            return self.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
