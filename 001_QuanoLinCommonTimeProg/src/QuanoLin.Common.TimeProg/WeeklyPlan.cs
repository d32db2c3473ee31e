/*
 * Holds a weekly shower schedule as one DailyPlan per DayOfWeek, and converts it to and from a
 * compact serializable form. The WeeklyPlan constructor fills all seven days with empty plans, and
 * the indexer setter stores value.Clone() rather than the caller's instance.
 * PackedWeeklyPlan.FromWeeklyPlan groups days whose DailyPlans are equal so that each distinct
 * plan is stored once. ToWeeklyPlan expands each group back through the indexer. The Nearest
 * methods scan up to seven days ahead for the next matching entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Common.TimeProg
{
  [DataContract]
  public class PackedDailyPlan
  {
    public PackedDailyPlan()
    {
      this.Days = new List<DayOfWeek>();
      this.ScheduledShowers = new List<ScheduledShowers>();
    }
    [DataMember( Name = "d" )]
    public IList<DayOfWeek> Days { get; set; }
    [DataMember( Name = "s" )]
    public IList<ScheduledShowers> ScheduledShowers { get; set; }
  }

  [DataContract]
  public class PackedWeeklyPlan
  {
    public PackedWeeklyPlan()
    {
      this.DailyPlans = new List<PackedDailyPlan>();
    }
    [DataMember( Name = "items" )]
    public IList<PackedDailyPlan> DailyPlans { get; set; }

    /// <summary>
    /// Days are walked Monday first and grouped by the DailyPlan's own equality, and groups keep
    /// the order in which each plan first appears. Example: if Monday to Friday share one plan and
    /// Saturday and Sunday each differ, the result has three entries, and the first of them lists
    /// five days.
    /// </summary>
    public static PackedWeeklyPlan FromWeeklyPlan( WeeklyPlan weeklyPlan )
    {
      Check.That<PreCondition>().WithId( "150102144934" ).IsNotNull( weeklyPlan );
      var groups = weeklyPlan.Enumerate( DayOfWeek.Monday )
        .GroupBy( pair => pair.Value, pair => pair.Key );

      var result = new List<PackedDailyPlan>();

      foreach( var group in groups )
      {
        result.Add( new PackedDailyPlan
        {
          Days = group.ToArray(), 
          ScheduledShowers = group.Key,
        } );
      }

      return new PackedWeeklyPlan {DailyPlans = result};
    }

    /// <summary>
    /// Days that no entry lists keep whatever plan the target already has, which is an empty plan
    /// when no target is passed. If a day appears in two entries, the later entry wins. A null
    /// showers list gives that day an empty plan.
    /// </summary>
    public WeeklyPlan ToWeeklyPlan( WeeklyPlan result = null )
    {
      result = result ?? new WeeklyPlan();

      foreach( var packedDailyPlan in DailyPlans )
      {
        foreach( var day in packedDailyPlan.Days )
        {
          var dailyPlan = new DailyPlan();
          if( packedDailyPlan.ScheduledShowers != null )
          {
            packedDailyPlan.ScheduledShowers.Each( dailyPlan.Add );
          }

          result[day] = dailyPlan;
        }
      }

      return result;
    }
  }



  public class WeeklyPlan : IEnumerable<KeyValuePair<DayOfWeek, DailyPlan>>, IValidatable, ICloneable
  {
    /// <summary>
    /// Every key is added in the constructor, so the indexer getter and Equals can look up any day
    /// without a missing-key case.
    /// </summary>
    private readonly Dictionary<DayOfWeek, DailyPlan> m_dictionary = new Dictionary<DayOfWeek, DailyPlan>( 7 );

    public WeeklyPlan()
    {
      EnumHelper<DayOfWeek>.Values.Each( x => m_dictionary.Add( x, new DailyPlan() ) );
    }

    public void Validate()
    {
      m_dictionary.Each( pair => pair.Value.Validate() );
    }

    public bool IsEmpty()
    {
      // With -1, the quantity-based branch below is used.
      return IsEmpty( -1m );
    }

    /// <summary>
    /// Возвращает признак того, что в плане отсутствуют запись для душа.
    /// </summary>
    public bool IsEmpty( decimal minTemp )
    {
      if( m_dictionary.Any() == false )
        return true;
      // A positive minTemp makes the plan count as non-empty only if some entry reaches that
      // temperature; for example, minTemp 40 with only 38-degree entries returns true. A zero or
      // negative minTemp checks instead for any entry with Quantity above 0.
      if( minTemp > 0m )
      {
        foreach( var dailyPlan in m_dictionary.Values )
        {
          if( dailyPlan.Count > 0 )
          {
            if( dailyPlan.Any( x => x.Temperature >= minTemp ) )
            {
              return false;
            }
          }
        }
      }
      else
      {
        foreach( var dailyPlan in m_dictionary.Values )
        {
          if( dailyPlan.Count > 0 )
          {
            if( dailyPlan.Any( x => x.Quantity > 0 ) )
            {
              return false;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Возвращает указанный <see cref="DailyPlan"/> для указанного дня недели.
    /// </summary>
    public DailyPlan this[DayOfWeek dayOfWeek]
    {
      get
      {
        Check.That<PreCondition>().WithId( "710201000252" ).IsTrue( EnumHelper<DayOfWeek>.Contains( dayOfWeek ) );

        return m_dictionary[dayOfWeek];
      }
      set
      {
        Check.That<PreCondition>().WithId( "710201000253" ).IsTrue( EnumHelper<DayOfWeek>.Contains( dayOfWeek ) );
        Check.That<PreCondition>().WithId( "710201000254" ).IsNotNull( value );

        // ToWeeklyPlan also assigns through here, so every stored day goes through Clone.
        m_dictionary[dayOfWeek] = value.Clone();
      }
    }

    /// <summary>
    /// Перечисляет дни в заданном порядке.
    /// </summary>
    public IEnumerable<KeyValuePair<DayOfWeek, DailyPlan>> Enumerate( DayOfWeek firstDayOfWeek )
    {
      Check.That<PreCondition>().WithId( "710201000251" ).IsTrue( EnumHelper<DayOfWeek>.Contains( firstDayOfWeek ) );
      var mapper = new DayOfWeekMapper( firstDayOfWeek, 1 );
      // Sorts by the value DayOfWeekMapper gives each key, built from firstDayOfWeek and 1.
      return m_dictionary.OrderBy( x => mapper.MappedValue( x.Key ) );
    }

    /// <summary>
    /// Yields dictionary order, not a fixed week order; use Enumerate when order matters.
    /// </summary>
    public IEnumerator<KeyValuePair<DayOfWeek, DailyPlan>> GetEnumerator()
    {
      return m_dictionary.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public Tuple<DateTime, int> NearestShowers( DateTime dateTime )
    {
      // Checks the start day and the next six days; past the start day, entries earlier in the day
      // are not reached again.
      for( int index = 0; index < 7; index++ )
      {
        var date = dateTime.AddDays( index );
        var ss = this[date.DayOfWeek].OrderBy( x => x.TimeOfDay );
        foreach( var scheduledShowers in ss )
        {
          if( index == 0 )
          {
            // On the start day, entries before dateTime's time are skipped, while an entry at
            // exactly that time still counts. Example: from Wednesday 10:00, with Wednesday 08:00
            // quantity 2 and Thursday 07:00 quantity 1, the result is Thursday 07:00 with quantity
            // 1.
            if( scheduledShowers.TimeOfDay < date.TimeOfDay )
              continue;
          }

          if( scheduledShowers.Quantity > 0 )
          {
            return new Tuple<DateTime, int>( date.Date.Add( scheduledShowers.TimeOfDay ),
              scheduledShowers.Quantity );
          }
        }
      }

      // No entry with a positive quantity in the window gives null.
      return null;
    }

    public Tuple<DateTime, decimal> NearestTemperatureSetpoint( DateTime dateTime )
    {
      for( int index = 0; index < 7; index++ )
      {
        var date = dateTime.AddDays( index );
        var ss = this[date.DayOfWeek].OrderBy( x => x.TimeOfDay );
        foreach( var scheduledShowers in ss )
        {
          if( index == 0 )
          {
            if( scheduledShowers.TimeOfDay < date.TimeOfDay )
              continue;
          }

          // Same scan as NearestShowers, but it picks the first entry whose temperature is above
          // -1.
          if( scheduledShowers.Temperature > -1m )
          {
            return new Tuple<DateTime, decimal>( date.Date.Add( scheduledShowers.TimeOfDay ),
              scheduledShowers.Temperature );
          }
        }
      }

      return null;
    }

    public override bool Equals( object obj )
    {
      var wp = obj as WeeklyPlan;
      if( wp == null )
        return false;

      // Compares each day with the same day of the other plan.
      foreach( var pair in m_dictionary )
      {
        var dP1 = pair.Value;
        var dP2 = wp.m_dictionary[pair.Key];
        if( !dP1.Equals( dP2 ) )
          return false;
      }
      return true;
    }

    public override int GetHashCode()
    {
      int result = 17;

      // Monday-first order keeps the hash independent of the dictionary's order; 397 * result is
      // evaluated before the XOR.
      foreach( var pair in Enumerate( DayOfWeek.Monday ) )
      {
        result = 397 * result ^ pair.Value.GetHashCode();
      }

      return result;
    }

    #region ICloneable Members

    public WeeklyPlan Clone()
    {
      var instance = new WeeklyPlan();

      foreach( var pair in m_dictionary )
      {
        // Replaces the fresh empty days with clones of this plan's days.
        instance.m_dictionary[pair.Key] = pair.Value.Clone();
      }

      return instance;
    }

    object ICloneable.Clone()
    {
      return Clone();
    }

    #endregion

    public WeeklyPlan RemoveNullShowers()
    {
      var result = new WeeklyPlan();

      foreach( var dp in this )
      {
        foreach( var scheduledShowers in dp.Value )
        {
          // The getter returns the stored DailyPlan, so Add fills result directly with the same
          // entry instances. An entry is kept if its quantity or its temperature is positive.
          if( scheduledShowers.Quantity > 0 || scheduledShowers.Temperature > 0m )
          {
            result[dp.Key].Add( scheduledShowers );
          }
        }
      }

      return result;
    }
  }
}
