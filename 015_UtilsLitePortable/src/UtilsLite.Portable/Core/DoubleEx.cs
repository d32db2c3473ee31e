namespace UtilsLite
{
    using System;

    public static class DoubleEx
    {
        /// <summary>Rounds to <paramref name="digits"/> decimals, halves away from zero.</summary>
        public static double RoundWithPrecision(this double self, int digits)
        {
            return Math.Round(self, digits, MidpointRounding.AwayFromZero);
        }
    }
}
