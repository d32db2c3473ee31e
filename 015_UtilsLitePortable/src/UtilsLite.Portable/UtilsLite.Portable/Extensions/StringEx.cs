/*
 * Text helpers for formatting, casing and spacing identifiers, tests that tolerate null, and
 * parsing separated lists back into typed items. Parsing goes through each type's TypeDescriptor
 * converter with the invariant culture.
 */
namespace UtilsLite.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// String helpers, called as extension methods and as <c>StringEx.Xxx(...)</c>.
    /// </summary>
    public static class StringEx
    {
        #region Format

        /// <summary><see cref="string.Format(string, object[])"/> with the current culture.</summary>
        public static string FormatMe(this string format, params object[] args)
        {
            // Format errors, such as an argument index beyond args, throw FormatException.
            return string.Format(format, args);
        }

        /// <summary>Upper-cases the first letter (current culture); the rest is left as is.</summary>
        public static string Capitalize(this string self)
        {
            if (string.IsNullOrEmpty(self))
                return self;
            // Example: "hello world" becomes "Hello world".
            return char.ToUpper(self[0], CultureInfo.CurrentCulture) + self.Substring(1);
        }

        /// <summary>"SeSynchronizeHomeData" -> "Se Synchronize Home Data".</summary>
        public static string SpaceCamelCases(this string self)
        {
            if (string.IsNullOrEmpty(self))
                return self;

            var sb = new StringBuilder(self.Length + 8);
            for (int i = 0; i < self.Length; i++)
            {
                char c = self[i];
                if (i > 0 && char.IsUpper(c))
                {
                    char prev = self[i - 1];
                    bool nextIsLower = i + 1 < self.Length && char.IsLower(self[i + 1]);
                    // A space goes before an upper-case letter that follows a lower-case letter or
                    // a digit, or that ends an acronym (upper after upper, then lower). Example:
                    // "XMLFile" gives "XML File": M and L follow upper-case letters with
                    // upper-case next, while F is followed by 'i'. "Item2Name" gives "Item2 Name".
                    if (char.IsLower(prev) || char.IsDigit(prev) || (char.IsUpper(prev) && nextIsLower))
                        sb.Append(' ');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        public static string SurroundWith(this string self, eSurroundSimbol simbol)
        {
            switch (simbol)
            {
                case eSurroundSimbol.DoubleQuote:
                    return "\"" + self + "\"";
                case eSurroundSimbol.RoundBrackets:
                    return "(" + self + ")";
                default:
                    // Any other value of the enum throws, including an undefined number cast to
                    // it.
                    throw new ArgumentOutOfRangeException(nameof(simbol));
            }
        }

        public static string Left(this string self, int length)
        {
            // Returns the whole string when length exceeds it; a negative length makes Substring
            // throw.
            return self.Substring(0, Math.Min(length, self.Length));
        }

        /// <summary>Marks a literal that still needs a translation; returns it unchanged.</summary>
        public static string ToBeTranslated(this string self)
        {
            return self;
        }

        #endregion

        #region Tests

        /// <summary>True when null or empty; with <paramref name="trim"/> also when only white space.</summary>
        public static bool IsNullOrBlank(this string self, bool trim = false)
        {
            // " " counts as blank only when trim is true.
            return trim ? string.IsNullOrWhiteSpace(self) : string.IsNullOrEmpty(self);
        }

        public static string EmptyIfNull(this string self)
        {
            return self ?? string.Empty;
        }

        public static bool CaseInsensitiveEquals(this string self, string other)
        {
            // Ordinal comparison ignoring case, with no culture rules; two nulls are equal.
            return string.Equals(self, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsValidHexString(this string self)
        {
            // Accepts 0-9, a-f and A-F; an empty string is not valid.
            return !string.IsNullOrEmpty(self) && self.All(Uri.IsHexDigit);
        }

        #endregion

        #region Conversion

        /// <summary>Converts the text with the invariant culture (enum literals, numbers, bool...).</summary>
        public static T ConvertTo<T>(this string self)
        {
            // The converter's result is cast to T, so text the converter cannot parse throws
            // rather than giving a default.
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(self);
        }

        /// <summary>Inverse of <c>ToCommaSeparatedString()</c>: "Green,Comfort" -> items.</summary>
        public static IEnumerable<T> FromCommaSeparatedString<T>(this string self)
        {
            return self.FromCommaSeparatedString(',', ConvertTo<T>);
        }

        public static IEnumerable<T> FromCommaSeparatedString<T>(this string self, char separator, Func<string, T> parse)
        {
            // Items are trimmed and empty ones dropped: " a, ,b " gives a and b. ToList parses
            // every item now, so a bad item throws at this call and not later during enumeration.
            return self.Split(separator)
                       .Select(x => x.Trim())
                       .Where(x => x.Length > 0)
                       .Select(parse)
                       .ToList();
        }

        #endregion
    }
}
