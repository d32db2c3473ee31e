/*
 * Coordinates count as defined only when neither latitude nor longitude is within 0.000001 of
 * zero. A null location gives false.
 */
using System;

namespace QuanoLin.Mobile.Entities
{
  public static class LocationHelper
  {
    public static bool IsGpsCoordsDefined(this Location self)
    {
      if (self == null)
      {
        return false;
      }
      return Math.Abs(self.Latitude) > 0.000001 && Math.Abs(self.Longitude) > 0.000001;
    }
  }
}
