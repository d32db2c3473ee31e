using System;
using System.Collections.Generic;
using System.Linq;
using UtilsLite.Diagnostics;

namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// The weekly time programme of an Slp plant: a <see cref="DailyPlan"/> a day, and what the plant
  /// tells of its programme: the temperatures it allows (an id a temperature, <c>BaseTemp + id * Tick</c>),
  /// the default one, how many switches a day it takes, its pilot extras.
  /// </summary>
  public class WeeklyPlan
  {
    private readonly Dictionary<DayOfWeek, DailyPlan> m_dailyPlans = new Dictionary<DayOfWeek, DailyPlan>( 7 );
    private readonly int[] m_allowedTemperatureIds;
    private readonly int m_defaultTemperatureId;
    private readonly decimal m_baseTemp;
    private readonly decimal m_tick;

    public WeeklyPlan()
      : this( null, 0, 0m, 0m )
    {
    }

    public WeeklyPlan( IEnumerable<int> allowedTemperatureIds, int defaultTemperatureId, decimal baseTemp, decimal tick )
    {
      m_allowedTemperatureIds = ( allowedTemperatureIds ?? Enumerable.Empty<int>() ).ToArray();
      m_defaultTemperatureId = defaultTemperatureId;
      m_baseTemp = baseTemp;
      m_tick = tick;

      foreach( DayOfWeek day in Enum.GetValues( typeof( DayOfWeek ) ) )
      {
        m_dailyPlans.Add( day, new DailyPlan( defaultTemperatureId ) );
      }
    }

    #region Properties

    public IList<int> AllowedTemperatureIds
    {
      get { return m_allowedTemperatureIds.ToArray(); }
    }

    public int DefaultTemperatureId
    {
      get { return m_defaultTemperatureId; }
    }

    public decimal BaseTemp
    {
      get { return m_baseTemp; }
    }

    public decimal Tick
    {
      get { return m_tick; }
    }

    public int MaxDailySwitches { get; set; }

    public bool IsExtended { get; set; }

    public PilotExtras PilotExtras { get; set; }

    /// <summary>
    /// An extended programme sets temperatures; the other one switches between its levels.
    /// </summary>
    public eTimeProgMode Mode
    {
      get { return IsExtended ? eTimeProgMode.Temperatures : eTimeProgMode.TimePrograms; }
    }

    /// <summary>
    /// The plan of a day; setting it stores a copy.
    /// </summary>
    public DailyPlan this[DayOfWeek dayOfWeek]
    {
      get
      {
        Check.That<PreCondition>().WithId( "261210174401" ).IsTrue( m_dailyPlans.ContainsKey( dayOfWeek ) );

        return m_dailyPlans[dayOfWeek];
      }
      set
      {
        Check.That<PreCondition>().WithId( "261210174402" ).IsTrue( m_dailyPlans.ContainsKey( dayOfWeek ) );
        Check.That<PreCondition>().WithId( "261210174403" ).IsNotNull( value );

        m_dailyPlans[dayOfWeek] = value.Clone();
      }
    }

    #endregion

    #region Operations

    /// <summary>
    /// Enumerates the days from the given one on.
    /// </summary>
    public IEnumerable<KeyValuePair<DayOfWeek, DailyPlan>> DailyPlans( DayOfWeek firstDayOfWeek )
    {
      return m_dailyPlans.OrderBy( x => ( (int)x.Key - (int)firstDayOfWeek + 7 ) % 7 );
    }

    /// <summary>
    /// True when the whole week stays at the default temperature.
    /// </summary>
    public bool IsEmpty()
    {
      return m_dailyPlans.Values.SelectMany( x => x.Slices ).All( x => x.TemperatureId == m_defaultTemperatureId );
    }

    /// <summary>
    /// The periods at one temperature that start in the week from <paramref name="now"/> on, as
    /// (start, duration, temperature id); a period that goes on past midnight is one period.
    /// </summary>
    public IEnumerable<Tuple<DateTime, TimeSpan, int>> NextSlicesFromNowOn( DateTime now )
    {
      var periods = new List<Tuple<DateTime, DateTime, int>>();
      for( int index = 0; index <= 7; index++ )
      {
        var date = now.Date.AddDays( index );
        foreach( var slice in this[date.DayOfWeek].Slices )
        {
          var start = date.Add( slice.LowerBound );
          var end = date.Add( slice.RoundedUpperBound );
          var last = periods.LastOrDefault();
          if( last != null && last.Item3 == slice.TemperatureId && last.Item2 == start )
          {
            periods[periods.Count - 1] = Tuple.Create( last.Item1, end, last.Item3 );
          }
          else
          {
            periods.Add( Tuple.Create( start, end, slice.TemperatureId ) );
          }
        }
      }

      var weekEnd = now.AddDays( 7 );
      return periods
        .Where( x => x.Item1 >= now && x.Item1 < weekEnd )
        .Select( x => Tuple.Create( x.Item1, x.Item2 - x.Item1, x.Item3 ) )
        .ToArray();
    }

    public WeeklyPlan Clone()
    {
      var result = new WeeklyPlan( m_allowedTemperatureIds, m_defaultTemperatureId, m_baseTemp, m_tick )
      {
        MaxDailySwitches = MaxDailySwitches,
        IsExtended = IsExtended,
        PilotExtras = PilotExtras,
      };

      foreach( var pair in m_dailyPlans )
      {
        result.m_dailyPlans[pair.Key] = pair.Value.Clone();
      }

      return result;
    }

    #endregion

    #region Equality

    /// <summary>
    /// True when the days have the same slices, whatever the rest of the plans.
    /// </summary>
    public bool ShallowEquals( WeeklyPlan other )
    {
      if( other == null )
        return false;

      return m_dailyPlans.All( pair => pair.Value.Equals( other.m_dailyPlans[pair.Key] ) );
    }

    /// <summary>
    /// A hash of the slices only (it goes with <see cref="ShallowEquals"/>); it stays the same from
    /// a run of the program to the next, so it may be stored.
    /// </summary>
    public int ShallowHashCode()
    {
      int result = 17;

      foreach( var pair in DailyPlans( DayOfWeek.Monday ) )
      {
        result = 397 * result ^ pair.Value.GetHashCode();
      }

      return result;
    }

    public override bool Equals( object obj )
    {
      var other = obj as WeeklyPlan;
      if( other == null )
        return false;

      return ShallowEquals( other )
        && m_allowedTemperatureIds.SequenceEqual( other.m_allowedTemperatureIds )
        && m_defaultTemperatureId == other.m_defaultTemperatureId
        && m_baseTemp == other.m_baseTemp
        && m_tick == other.m_tick
        && MaxDailySwitches == other.MaxDailySwitches
        && IsExtended == other.IsExtended;
    }

    public override int GetHashCode()
    {
      int result = ShallowHashCode();

      foreach( var id in m_allowedTemperatureIds )
      {
        result = 397 * result ^ id;
      }
      result = 397 * result ^ m_defaultTemperatureId;
      result = 397 * result ^ m_baseTemp.GetHashCode();
      result = 397 * result ^ m_tick.GetHashCode();
      result = 397 * result ^ MaxDailySwitches;
      result = 397 * result ^ ( IsExtended ? 1 : 0 );

      return result;
    }

    #endregion
  }
}
