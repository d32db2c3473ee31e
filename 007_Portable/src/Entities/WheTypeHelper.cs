/*
 * Asserts a valid type, then treats every type except eWheType.Velis as using the temperature as
 * its setpoint.
 */
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Entities
{
  public static class WheTypeHelper
  {
    public static bool UseTemperatureAsSetpoint(this eWheType self)
    {
      Check.That<Assertion>().WithId("170627114915").IsTrue(self.IsValid());

      return self != eWheType.Velis;
    }
  }
}
