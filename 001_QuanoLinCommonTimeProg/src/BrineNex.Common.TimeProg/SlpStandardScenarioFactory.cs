using System;

namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// The standard scenarios of the Slp time programme, the same every day: comfort (id 1) in the day,
  /// or in the night (the off-peak hours); reduced (id 0, the default) the rest of the time.
  /// </summary>
  public static class SlpStandardScenarioFactory
  {
    private const int k_reducedTemperatureId = 0;
    private const int k_comfortTemperatureId = 1;

    /// <summary>
    /// Comfort from 06:00 to 22:00.
    /// </summary>
    public static WeeklyPlan CreateDaily()
    {
      return _CreateEveryDay( new DaySlice( TimeSpan.FromHours( 6 ), TimeSpan.FromHours( 22 ), k_comfortTemperatureId ) );
    }

    /// <summary>
    /// Comfort from 22:00 to 06:00.
    /// </summary>
    public static WeeklyPlan CreateNight()
    {
      return _CreateEveryDay(
        new DaySlice( TimeSpan.Zero, TimeSpan.FromHours( 6 ), k_comfortTemperatureId ),
        new DaySlice( TimeSpan.FromHours( 22 ), TimeSpan.FromDays( 1 ), k_comfortTemperatureId ) );
    }

    private static WeeklyPlan _CreateEveryDay( params DaySlice[] slices )
    {
      var dailyPlan = new DailyPlan( k_reducedTemperatureId );
      foreach( var slice in slices )
      {
        dailyPlan.Add( slice );
      }

      var result = new WeeklyPlan( new[] { k_reducedTemperatureId, k_comfortTemperatureId }, k_reducedTemperatureId, 0m, 0m );
      foreach( DayOfWeek day in Enum.GetValues( typeof( DayOfWeek ) ) )
      {
        result[day] = dailyPlan;
      }
      return result;
    }
  }
}
