using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace UtilsLite
{
    /// <summary>Validity of enum values, as <c>EnumUtils.IsValid(x)</c> or <c>x.IsValid()</c>.</summary>
    public static class EnumUtils
    {
        private static readonly ConcurrentDictionary<Enum, string> ms_declaredNames = new ConcurrentDictionary<Enum, string>();

        /// <summary>True when the value is one of the enum's literals (a combination of them for a [Flags] enum).</summary>
        public static bool IsValid<TEnum>(this TEnum self) where TEnum : struct
        {
            return EnumHelper<TEnum>.Contains(self);
        }

        public static bool IsInvalid<TEnum>(this TEnum self) where TEnum : struct
        {
            return !IsValid(self);
        }

        /// <summary>
        /// The name the value was declared with first. A value with several names (eCurrency.EUR = Euro) gets any of
        /// them from ToString, so what is stored or keyed by name takes this one; a value with no name gives its number.
        /// </summary>
        public static string DeclaredName(Enum value)
        {
            return ms_declaredNames.GetOrAdd(value, x => x.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                                                          .OrderBy(f => f.MetadataToken)
                                                          .Where(f => x.Equals(f.GetValue(null)))
                                                          .Select(f => f.Name)
                                                          .FirstOrDefault() ?? x.ToString());
        }
    }
}
