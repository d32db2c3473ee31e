/*
 * Formats temperatures for display: whole values print without decimals, others with one decimal
 * digit, always with a dot as the decimal separator, and FormatTemperature appends a degree sign.
 * The double overloads convert to decimal and reuse the decimal versions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using QuanoLin.Mobile.Core.Configuration;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Infrastructure
{
    public static class UIHelper
    {
        private static readonly Injectable<IAppSettings> ms_appSettings = new Injectable<IAppSettings>();

        /// <exception cref="ArgumentException">Could not convert the selected number to string using current locale</exception>
        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
        public static string FormatTemperature(this decimal temp)
        {
            string result = FormatTemperatureWithoutUnitLabel(temp);
            string unitLabel = "°";

            return result + unitLabel;
        }

        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
        public static string FormatTemperature(this double temp)
        {
            return FormatTemperature((decimal) temp);
        }
        
        public static string FormatTemperatureWithoutUnitLabel(this decimal temp)
        {
            // The int cast truncates toward zero, so the comparison holds only for whole values:
            // 21.0 becomes "21", while 21.5 goes through N1 and stays "21.5".
            var isRounded = (decimal)(int) temp == temp;
            string result = temp.ToString("N1");
            if (isRounded)
            {
                result = ((int) temp).ToString();
            }

            // N1 follows the current culture, so a culture that writes "21,5" still yields "21.5"
            // here.
            result = result.Replace(",", ".");

            return result;
        }

        public static string FormatTemperatureWithoutUnitLabel(this double temp)
        {
            return FormatTemperatureWithoutUnitLabel((decimal) temp);
        }
    }
}
