/*
 * Rounds kWh and currency amounts by magnitude band, and turns them into display text. Each public
 * rounding method converts the decimal to double, applies its band's precision and converts the
 * result back. The formatting methods do not round. They print the value as given and show a fixed
 * "--" for anything below 0.0000001, negatives included.
 */
using System;
using System.Globalization;

using UtilsLite;

namespace QuanoLin.Mobile.Core.Infrastructure
{
    public static class CustomRoundFunction
    {
        #region Operations

        public static decimal RoundKwh(decimal value)
        {
            return (decimal)_RoundKwh((double)value);
        }

        #endregion

        #region Operations (implementation)

        /// <summary>
        /// Bands are tested in turn and at most one applies: 10 and up gives 0 decimals, [1,10)
        /// gives 2, [0.1,1) gives 1 and [0.01,0.1) gives 2. Anything in [0.001,0.01), such as
        /// 0.0056, becomes exactly 0.01, and anything below 0.001, negatives included, stays 0.
        /// </summary>
        static double _RoundKwh(double value)
        {
            double result = 0;

            if (value >= 10)
                result = value.RoundWithPrecision(0);

            if (value < 10 && value >= 1)
                result = value.RoundWithPrecision(2);

            if (value < 1 && value >= 0.1)
                result = value.RoundWithPrecision(1);

            if (value < 0.1 && value >= 0.01)
                result = value.RoundWithPrecision(2);

            if (value < 0.01 && value >= 0.001)
                result = 0.01;

            return result;
        }


        public static decimal RoundCurrency(decimal value)
        {
            return (decimal)_RoundCurrency((double)value);
        }

        /// <summary>
        /// Above 9.95 the value rounds to a whole number with Math.Round's default to-even mode, so
        /// 12.5 gives 12. From 0.1 to 9.95 inclusive it keeps one decimal, and below 0.1 it returns
        /// 0.
        /// </summary>
        static double _RoundCurrency(double value)
        {
            double result = 0;
            if (value > 9.95)
                result = Math.Round(value, 0);
            if (value <= 9.95 && value >= 0.1)
                result = Math.Round(value, 1);

            return result;
        }
        #endregion

        #region Formatting

        const string k_valueNotDefined = "--";

        public static string KwhFormatted(decimal value)
        {
            decimal rounded = value;

            if (rounded - decimal.Zero < 0.0000001M)
                return CustomRoundFunction.k_valueNotDefined; // ... when near zero

            return rounded.ToString(CultureInfo.InvariantCulture);
        }

        public static string CurrencyFormatted(decimal currency)
        {
            if (currency - decimal.Zero < 0.0000001M)
                return CustomRoundFunction.k_valueNotDefined;   // ... when near zero

            // Amounts from 0.1 up to but not including 9.95 always print two decimals, so 3.5
            // gives "3.50". The value 9.95 itself and larger ones use the default invariant text.
            if (currency < 9.95M && currency >= 0.1M)
                return currency.ToString("F2", CultureInfo.InvariantCulture);

            return currency.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
