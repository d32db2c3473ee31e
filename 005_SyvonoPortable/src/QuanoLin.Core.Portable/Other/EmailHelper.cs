/*
 * Validates email addresses against a single compiled-once, case-sensitive pattern shared by every
 * call.
 */
using System.Text.RegularExpressions;

namespace QuanoLin.Mobile.Core.Infrastructure
{
    public static class EmailHelper
    {
        #region Constants

        /// <summary>
        /// Requires a local part, "@", a domain and a final dot followed by 2 to 4 letters; a null
        /// input makes IsMatch throw.
        /// </summary>
        public const string RegexPattern = @"^\b[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,4}\b$";
        
        #endregion

        #region Data Members

        static readonly Regex ms_emailRegex = new Regex(RegexPattern);

        #endregion

        #region Operations

        public static bool IsValid(string email)
        {
            return ms_emailRegex.IsMatch(email);
        }

        #endregion
    }
}
