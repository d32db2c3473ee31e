/*
 * Checks phone numbers against one static regex built once from the public pattern.
 */
using System.Text.RegularExpressions;

namespace QuanoLin.Mobile.Core.Infrastructure
{
    public static class PhoneNumberHelper
    {
        #region Constants

        /// <summary>
        /// The pattern needs a 2 to 5 digit prefix, optionally wrapped in "(" and ")" and led by
        /// "+". Four runs of 1 to 12 digits must follow, each optionally preceded by one "-", "."
        /// or space.
        /// </summary>
        public const string RegexPattern = @"^\(?\+?[0-9]{2,5}\)?[-. ]?[0-9]{1,12}[-. ]?[0-9]{1,12}[-. ]?[0-9]{1,12}[-. ]?[0-9]{1,12}\b$";

        #endregion

        #region Data Members

        static readonly Regex ms_phoneRegex = new Regex(RegexPattern);

        #endregion

        #region Operations

        public static bool IsValid(string phoneNumber)
        {
            return ms_phoneRegex.IsMatch(phoneNumber);
        }

        #endregion
    }
}
