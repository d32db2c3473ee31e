/*
 * Postal and geographic description of a place, with country-dependent rules for which fields may
 * be entered and a way to produce a tidied copy. The entry checks resolve CountryCode through
 * CountryHelper's non-throwing lookup before applying the country rule. CleanedLocation clones
 * first and normalizes only the copy's text fields, leaving ids and coordinates unchanged.
 */
using System;
using UtilsLite;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Entities
{
  public class Location : ICloneable
  {
    /// <summary>
    /// Placeholder text that _CleanupAddressComponent turns into null.
    /// </summary>
    const string k_undefinedField = "__UNDEFINED__";

    public string CountryCode { get; set; }
    public string Address { get; set; }
    public string CityName { get; set; }
    public long CityId { get; set; }
    public string Admin1Name { get; set; }
    public long Admin1Id { get; set; }
    public string Admin2Name { get; set; }
    public long Admin2Id { get; set; }
    public string PostalCode { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }

    public bool IsEnteringCityEnabled()
    {
      return CountryHelper.IsCityRequired(CountryHelper.FromTwoLettersCodeOrInvalid(CountryCode));
    }

    public bool IsEnteringAddressEnabled()
    {
      return CountryHelper.IsAddressRequired(CountryHelper.FromTwoLettersCodeOrInvalid(CountryCode));
    }

    public object Clone()
    {
      return new Location
      {
        Address = Address, 
        Admin1Id = Admin1Id, 
        Admin1Name = Admin1Name, 
        Admin2Id = Admin2Id, 
        Admin2Name = Admin2Name, 
        CityId = CityId, 
        CityName = CityName, 
        CountryCode = CountryCode, 
        PostalCode = PostalCode, 
        Latitude = Latitude, 
        Longitude = Longitude
      };
    }

    /// <summary>
    /// A value whose trimmed text equals the placeholder, or a blank value, becomes null. Anything
    /// else is returned trimmed, so "  Rome " gives "Rome".
    /// </summary>
    private static string _CleanupAddressComponent(string value)
    {
      if (value.EmptyIfNull().Trim() == k_undefinedField)
      {
        return null;
      }

      if (value.IsNullOrBlank(true))
      {
        return null;
      }

      return value.Trim();
    }

    public Location CleanedLocation()
    {
      // Works on a clone, so the original instance keeps its raw values.
      Location cleaned = this.CloneMe();
      cleaned.Address = _CleanupAddressComponent(cleaned.Address);
      cleaned.Admin1Name = _CleanupAddressComponent(cleaned.Admin1Name);
      cleaned.Admin2Name = _CleanupAddressComponent(cleaned.Admin2Name);
      cleaned.CityName = _CleanupAddressComponent(cleaned.CityName);
      cleaned.CountryCode = _CleanupAddressComponent(cleaned.CountryCode);
      cleaned.PostalCode = _CleanupAddressComponent(cleaned.PostalCode);
      return cleaned;
    }
  }
}
