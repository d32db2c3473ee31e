/*
 * Tests whether a string is twelve characters, each an ASCII letter or a decimal digit, against
 * one shared regex built once from the pattern.
 */
using System.Text.RegularExpressions;

namespace QuanoLin.Mobile.Core.Infrastructure
{
    public static class SerialNumberHelper
    {
        #region Constants

        public const string RegexPattern = @"^[A-Za-z\d]{12}$";
        
        #endregion

        #region Data Members

        static readonly Regex ms_serialNumberRegex = new Regex(RegexPattern);

        #endregion

        #region Operations

        public static bool IsValid(string sn)
        {
            // Regex.IsMatch throws on null, so null input returns false here instead.
            if (sn == null)
                return false;


            return ms_serialNumberRegex.IsMatch(sn);
        }

        #endregion
    }
}
