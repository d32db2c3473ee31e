/*
 * Maps country enum values to upper-case two-letter codes in both directions and answers
 * per-country questions about allowed fields and map support. The static constructor fills the
 * forward and reverse dictionaries once, before any member runs, and the lookups only read them
 * afterwards. The strict lookups throw on unknown input. FromTwoLettersCodeOrInvalid returns the
 * enum's Invalid value for an unknown code, and IsTwoLettersCodeValid returns false for one.
 */
using System.Collections.Generic;
using System.Linq;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
// ReSharper disable FunctionComplexityOverflow
// ReSharper disable CyclomaticComplexity
// ReSharper disable SuspiciousCastOrTypeCheck
// ReSharper disable TooManyDeclarations
// ReSharper disable TooManyChainedReferences
// ReSharper disable InconsistentNaming
// ReSharper disable ArrangeTypeModifiers
// ReSharper disable ArrangeStaticMemberQualifier
// ReSharper disable ArrangeThisQualifier
// ReSharper disable RedundantBlankLines
// ReSharper disable ArrangeTypeMemberModifiers
// ReSharper disable RedundantNameQualifier

namespace QuanoLin.Mobile.Entities
{
  public static class CountryHelper
  {
    /// <summary>
    /// Each call adds to both dictionaries, so listing a country or a code twice makes
    /// Dictionary.Add throw, and the type initializer fails with it.
    /// </summary>
    static CountryHelper()
    {
      ms_map = new Dictionary<string, eCountry>();
      ms_reverseMap = new Dictionary<eCountry, string>();

      _AddToMap(eCountry.Italy, "IT");
      _AddToMap(eCountry.Spain, "ES");
      _AddToMap(eCountry.Germany, "DE");
      _AddToMap(eCountry.Hungary, "HU");
      _AddToMap(eCountry.France, "FR");
      _AddToMap(eCountry.China, "CN");
      _AddToMap(eCountry.GreatBritain, "GB");
      _AddToMap(eCountry.Macao, "MO");
      _AddToMap(eCountry.HongKong, "HK");
      _AddToMap(eCountry.Poland, "PL");
      _AddToMap(eCountry.Turkey, "TR");
      _AddToMap(eCountry.Russia, "RU");
      _AddToMap(eCountry.Romania, "RO");
      _AddToMap(eCountry.Denmark, "DK");
      _AddToMap(eCountry.Portugal, "PT");
      _AddToMap(eCountry.Austria, "AT");
      _AddToMap(eCountry.Netherlands, "NL");
      _AddToMap(eCountry.Belgium, "BE");
      _AddToMap(eCountry.CzechRepublic, "CZ");
      _AddToMap(eCountry.Ukraine, "UA");
      _AddToMap(eCountry.Argentina, "AR");
      _AddToMap(eCountry.Croatia, "HR");
      _AddToMap(eCountry.Greece, "GR");
      _AddToMap(eCountry.Belarus, "BY");
      _AddToMap(eCountry.Switzerland, "CH");
      _AddToMap(eCountry.Ireland, "IE");
      _AddToMap(eCountry.Lithuania, "LT");
      _AddToMap(eCountry.Kazakhstan, "KZ");
      _AddToMap(eCountry.Iran, "IR");
      _AddToMap(eCountry.Liechtenstein, "LI");
      _AddToMap(eCountry.Cyprus, "CY");
      _AddToMap(eCountry.Serbia, "RS");
      _AddToMap(eCountry.Slovakia, "SK");
      _AddToMap(eCountry.Estonia, "EE");
      _AddToMap(eCountry.Latvia, "LV");
      _AddToMap(eCountry.Bulgaria, "BG");
      _AddToMap(eCountry.Canada, "CA");
      _AddToMap(eCountry.Usa, "US");
      _AddToMap(eCountry.IsleOfMan, "IM");
      _AddToMap(eCountry.Morocco, "MA");
      _AddToMap(eCountry.India, "IN");
      _AddToMap(eCountry.Vietnam, "VN");
      _AddToMap(eCountry.Singapore, "SG");
      _AddToMap(eCountry.Indonesia, "ID");
      _AddToMap(eCountry.Slovenia, "SI");
    }

    /// <summary>
    /// The code is checked for presence and a length of two, then upper-cased before storing, so
    /// "it" would be stored as "IT".
    /// </summary>
    private static void _AddToMap(eCountry country, string twoLettersCode)
    {
      Check.That<PreCondition>().WithId("150319101848").IsNotNullOrEmpty(twoLettersCode).
        WithId("150319101901").IsTrue(twoLettersCode.Length == 2);

      twoLettersCode = twoLettersCode.ToUpper();
      ms_map.Add(twoLettersCode, country);
      ms_reverseMap.Add(country, twoLettersCode);
    }

    public static string TwoLettersCode(this eCountry self)
    {
      // Indexing throws KeyNotFoundException when the value was not registered in the static
      // constructor.
      return ms_reverseMap[self];
    }

    public static eCountry FromTwoLettersCode(string countryCode)
    {
      Check.That<PreCondition>().WithId("150319101546").IsNotNullOrEmpty(countryCode, true);
      // The lookup is exact, with no trimming or upper-casing, and throws KeyNotFoundException for
      // an unregistered code.
      return ms_map[countryCode];
    }

    public static eCountry FromTwoLettersCodeOrInvalid(string countryCode)
    {
      eCountry country;
      // The input goes through EmptyIfNull and is matched as given. An unmatched code returns
      // EnumHelper's Invalid value instead of throwing.
      if (ms_map.TryGetValue(countryCode.EmptyIfNull(), out country))
      {
        return country;
      }
      return EnumHelper<eCountry>.Invalid;
    }

    public static IEnumerable<eCountry> EnabledCountries()
    {
      // Keeps each value EnumHelper lists for which IsEnabled is true, which drops Iran.
      return EnumHelper<eCountry>.Values.Where(IsEnabled);
    }

    public static bool IsEnabled(this eCountry country)
    {
      // Iran is the only country reported as disabled. Every other value, including any not in the
      // map, returns true.
      if (country == eCountry.Iran)
      {
        return false;
      }

      return true;
    }

    public static bool IsTwoLettersCodeValid(string countryCode)
    {
      // Normalizes before the lookup: " ro " becomes "RO", which is found as Romania and is
      // enabled, so the result is true. "ir" maps to Iran and gives false, and null or unknown
      // codes give false.
      string code = (countryCode ?? string.Empty).Trim().ToUpper();
      eCountry country;
      return ms_map.TryGetValue(code, out country) && country.IsEnabled();
    }

    public static bool IsSubjectToGdpr(this eCountry country)
    {
      // Returns true for every value, whatever the argument.
      return true;
    }

    public static bool GoogleMapsAvailable(this eCountry country)
    {
      // Invalid is rejected before the switch, and China, Macao and Hong Kong also return false.
      if (country.IsInvalid())
      {
        return false;
      }

      switch (country)
      {
        case eCountry.China:
        case eCountry.Macao:
        case eCountry.HongKong:
          return false;
      }
      return true;
    }

    public static bool IsAddressRequired(this eCountry country)
    {
      // Requires a valid country. The same seven countries that make IsCityRequired false return
      // false here.
      Check.That<PreCondition>().WithId("160203155806").IsTrue(country.IsValid());

      switch (country)
      {
        case eCountry.China:
        case eCountry.Macao:
        case eCountry.HongKong:
        case eCountry.Russia:
        case eCountry.Liechtenstein:
        case eCountry.IsleOfMan:
        case eCountry.Slovenia:
          return false;
      }
      return true;
    }

    public static bool IsCityRequired(this eCountry country)
    {
      // Uses the same precondition and the same set of seven countries as IsAddressRequired.
      Check.That<PreCondition>().WithId("160203155843").IsTrue(country.IsValid());

      switch (country)
      {
        case eCountry.China:
        case eCountry.Macao:
        case eCountry.HongKong:
        case eCountry.Russia:
        case eCountry.Liechtenstein:
        case eCountry.IsleOfMan:
        case eCountry.Slovenia:
          return false;
      }
      return true;
    }

    /// <summary>
    /// Maps an upper-case code to its country. It is filled only by _AddToMap, together with the
    /// reverse map, so the two stay mirror images.
    /// </summary>
    private static readonly Dictionary<string, eCountry> ms_map;
    private static readonly Dictionary<eCountry, string> ms_reverseMap;
  }
}
