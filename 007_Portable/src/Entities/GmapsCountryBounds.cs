/*
 * Holds one country's map bounding box as north-east and south-west corner coordinates, plus a
 * separate marker position, keyed by a country code; Clone copies it field by field.
 */
using System;
using BrineNex.Common.Communications.Models;
using UtilsLite;

namespace QuanoLin.Mobile.Entities
{
  public class GmapsCountryBounds : ICloneable
  {
    public string CountryCode { get; set; }
    public double NeLatitude { get; set; }
    public double NeLongitude { get; set; }
    public double SwLatitude { get; set; }
    public double SwLongitude { get; set; }
    public double MarkerLatitude { get; set; }
    public double MarkerLongitude { get; set; }
    public object Clone()
    {
      // All seven properties are doubles or an immutable string, so the copy shares no mutable
      // state with the source.
      return new GmapsCountryBounds
                {
                  CountryCode = CountryCode,
                  MarkerLatitude = MarkerLatitude,
                  MarkerLongitude = MarkerLongitude,
                  NeLatitude = NeLatitude,
                  NeLongitude = NeLongitude,
                  SwLatitude = SwLatitude,
                  SwLongitude = SwLongitude
                };
    }
  }
}
