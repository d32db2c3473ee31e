/*
 * Classifies plant modes. P1, P2 and P1P2 are daily programs, and Program or any daily program
 * counts as weekly or daily. Each check first requires a valid mode.
 */
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Entities
{
  public static class SePlantModeHelper
  {
    public static bool IsDailyProg(this eSePlantMode self)
    {
      Check.That<PreCondition>().WithId("170627125914").IsTrue(self.IsValid());
      return self == eSePlantMode.P1 || self == eSePlantMode.P2 || self == eSePlantMode.P1P2;
    }

    public static bool IsWeeklyOrDailyProg(this eSePlantMode self)
    {
      Check.That<PreCondition>().WithId("170627125914").IsTrue(self.IsValid());
      return self == eSePlantMode.Program || self.IsDailyProg();
    }
  }
}
