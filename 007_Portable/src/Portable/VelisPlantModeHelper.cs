/*
 * Tests the mode by value, so aliases count too: Automatic, Smart or Timer match as WeeklyProg,
 * and Timed or Boost match as DailyProg.
 */
namespace QuanoLin.Mobile.Entities
{
    public static class VelisPlantModeHelper
    {
        public static bool IsWeeklyOrDailyProg(this eVelisPlantMode self) =>
            self == eVelisPlantMode.WeeklyProg ||
            self == eVelisPlantMode.DailyProg;

        public static bool IsDailyProg(this eVelisPlantMode self) =>
            self == eVelisPlantMode.DailyProg;
    }
}
