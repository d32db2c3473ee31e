/*
 * Classifies plant modes. P1, P2 and P1P2 count as daily programs, and Program plus those three
 * count as weekly or daily. Both checks require a valid mode.
 */
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Entities
{
  public static class MedPlantModeHelper
  {
    public static bool IsDailyProg(this eMedPlantMode self)
    {
      Check.That<PreCondition>().WithId("170711102759").IsTrue(self.IsValid());
      return self == eMedPlantMode.P1 || self == eMedPlantMode.P2 || self == eMedPlantMode.P1P2;
    }

    public static bool IsWeeklyOrDailyProg(this eMedPlantMode self)
    {
      Check.That<PreCondition>().WithId("170711102807").IsTrue(self.IsValid());
      return self == eMedPlantMode.Program || self.IsDailyProg();
    }
  }
}
