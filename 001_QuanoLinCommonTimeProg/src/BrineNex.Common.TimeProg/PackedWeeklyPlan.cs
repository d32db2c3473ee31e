/*
 * Converts a WeeklyPlan to a compact serializable form and back. FromWeeklyPlan walks the days
 * from Monday and groups the days whose slices are equal, so they share one PackedDailyPlan that
 * keeps only each slice's start and temperature. ToWeeklyPlan rebuilds each end from the next
 * start, or 24:00 for the last slice, and fills a fresh DailyPlan with the slices. It then stores
 * a copy of that plan for every day listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UtilsLite.Diagnostics;

namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// A <see cref="WeeklyPlan"/> as sent to the cloud and stored: the days with the same slices
  /// share one <see cref="PackedDailyPlan"/>, a slice keeps only its start.
  /// </summary>
  [DataContract]
  public class PackedWeeklyPlan
  {
    public PackedWeeklyPlan()
    {
      this.DailyPlans = new List<PackedDailyPlan>();
      this.AllowedTemperatureIds = new List<int>();
    }

    #region Properties

    /// <summary>
    /// The data member names are the keys of the stored form; renaming one leaves values stored
    /// under the old key unread.
    /// </summary>
    [DataMember( Name = "plans" )]
    public IList<PackedDailyPlan> DailyPlans { get; set; }

    [DataMember( Name = "allowedTemp" )]
    public IList<int> AllowedTemperatureIds { get; set; }

    [DataMember( Name = "defaultTemp" )]
    public int DefaultTemperatureId { get; set; }

    [DataMember( Name = "baseTemp" )]
    public decimal BaseTemp { get; set; }

    [DataMember( Name = "tick" )]
    public decimal Tick { get; set; }

    [DataMember( Name = "maxSwitches" )]
    public int MaxDailySwitches { get; set; }

    [DataMember( Name = "ext" )]
    public bool IsExtended { get; set; }

    [DataMember( Name = "pilot" )]
    public PilotExtras PilotExtras { get; set; }

    #endregion

    #region Packing

    public static PackedWeeklyPlan FromWeeklyPlan( WeeklyPlan weeklyPlan )
    {
      Check.That<PreCondition>().WithId( "261210174501" ).IsNotNull( weeklyPlan );

      // GroupBy keys on DailyPlan.Equals and GetHashCode, so only slice bounds and temperatures
      // count; groups and their days keep the order from Monday on.
      var dailyPlans = weeklyPlan.DailyPlans( DayOfWeek.Monday )
        .GroupBy( pair => pair.Value, pair => pair.Key )
        .Select( group => new PackedDailyPlan
        {
          Days = group.ToList(),
          Slices = group.Key.Slices.Select( x => new PackedDaySlice( x.LowerBound, x.TemperatureId ) ).ToList(),
        } )
        .ToList();

      return new PackedWeeklyPlan
      {
        DailyPlans = dailyPlans,
        AllowedTemperatureIds = weeklyPlan.AllowedTemperatureIds,
        DefaultTemperatureId = weeklyPlan.DefaultTemperatureId,
        BaseTemp = weeklyPlan.BaseTemp,
        Tick = weeklyPlan.Tick,
        MaxDailySwitches = weeklyPlan.MaxDailySwitches,
        IsExtended = weeklyPlan.IsExtended,
        PilotExtras = weeklyPlan.PilotExtras,
      };
    }

    /// <summary>
    /// Unpacks the days into <paramref name="result"/>, or into a new plan with the temperatures,
    /// switches and pilot extras of this one. A day left out stays at the default temperature.
    /// </summary>
    public WeeklyPlan ToWeeklyPlan( WeeklyPlan result = null )
    {
      if( result == null )
      {
        result = new WeeklyPlan( AllowedTemperatureIds, DefaultTemperatureId, BaseTemp, Tick )
        {
          MaxDailySwitches = MaxDailySwitches,
          IsExtended = IsExtended,
          PilotExtras = PilotExtras,
        };
      }

      // A null list of plans, slices or days is read as empty.
      foreach( var packedDailyPlan in DailyPlans ?? Enumerable.Empty<PackedDailyPlan>() )
      {
        // Uses the default temperature of result, which may differ from DefaultTemperatureId when
        // a plan is passed in.
        var dailyPlan = new DailyPlan( result.DefaultTemperatureId );
        var slices = ( packedDailyPlan.Slices ?? Enumerable.Empty<PackedDaySlice>() ).OrderBy( x => x.FromTime ).ToArray();
        for( int index = 0; index < slices.Length; index++ )
        {
          // Example: starts 00:00 (id 0), 06:00 (id 1) and 22:00 (id 0) give [00:00, 06:00),
          // [06:00, 22:00) and [22:00, 24:00).
          var end = index + 1 < slices.Length ? slices[index + 1].FromTime : TimeSpan.FromDays( 1 );
          // A start equal to the next one gives an empty slice, which is skipped, so of two slices
          // at one time the later in the list wins; a last start at 24:00 or later is skipped too.
          if( end > slices[index].FromTime )
          {
            // Time before the first start stays at the default temperature.
            dailyPlan.Add( new DaySlice( slices[index].FromTime, end, slices[index].TemperatureId ) );
          }
        }

        foreach( var day in packedDailyPlan.Days ?? Enumerable.Empty<DayOfWeek>() )
        {
          // The indexer stores a clone, so the days do not share this instance.
          result[day] = dailyPlan;
        }
      }

      return result;
    }

    #endregion
  }
}
