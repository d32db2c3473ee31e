using System;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// A part of a day, from <see cref="LowerBound"/> up to <see cref="RoundedUpperBound"/> (excluded),
  /// kept at one temperature (<see cref="TemperatureId"/>). Seen as a closed range, as the time ranges
  /// of the screens are, its <see cref="UpperBound"/> lies one millisecond before the end.
  /// Once added to a <see cref="DailyPlan"/> it belongs to it: moving its bounds or removing it
  /// changes the plan, which keeps covering the whole day.
  /// </summary>
  public class DaySlice
  {
    private static readonly TimeSpan ms_resolution = TimeSpan.FromMilliseconds( 1 );

    private TimeSpan m_lowerBound;
    private TimeSpan m_end;
    private readonly int m_temperatureId;

    /// <param name="lowerBound">Start of the slice.</param>
    /// <param name="end">End of the slice, excluded (a day long at most).</param>
    /// <param name="temperatureId">The temperature kept during the slice.</param>
    public DaySlice( TimeSpan lowerBound, TimeSpan end, int temperatureId )
    {
      Check.That<PreCondition>().WithId( "261210174201" ).IsTrue( lowerBound >= TimeSpan.Zero );
      Check.That<PreCondition>().WithId( "261210174202" ).IsTrue( lowerBound < end );
      Check.That<PreCondition>().WithId( "261210174203" ).IsTrue( end <= TimeSpan.FromDays( 1 ) );

      m_lowerBound = lowerBound;
      m_end = end;
      m_temperatureId = temperatureId;
    }

    #region Properties

    public TimeSpan LowerBound
    {
      get { return m_lowerBound; }
    }

    public TimeSpan UpperBound
    {
      get { return m_end - ms_resolution; }
    }

    /// <summary>
    /// The end of the slice (24:00 for the last slice of the day).
    /// </summary>
    public TimeSpan RoundedUpperBound
    {
      get { return m_end; }
    }

    public TimeSpan Duration
    {
      get { return m_end - m_lowerBound; }
    }

    public int TemperatureId
    {
      get { return m_temperatureId; }
    }

    internal DailyPlan Owner { get; set; }

    #endregion

    #region Ranges

    public bool Overlaps( Range<TimeSpan> range )
    {
      Check.That<PreCondition>().WithId( "261210174204" ).IsNotNull( range );
      return LowerBound <= range.UpperBound && range.LowerBound <= UpperBound;
    }

    public bool Contains( Range<TimeSpan> range )
    {
      Check.That<PreCondition>().WithId( "261210174205" ).IsNotNull( range );
      return LowerBound <= range.LowerBound && range.UpperBound <= UpperBound;
    }

    public bool IsContainedBy( Range<TimeSpan> range )
    {
      Check.That<PreCondition>().WithId( "261210174206" ).IsNotNull( range );
      return range.LowerBound <= LowerBound && UpperBound <= range.UpperBound;
    }

    public static implicit operator Range<TimeSpan>( DaySlice slice )
    {
      return slice == null ? null : new Range<TimeSpan>( slice.LowerBound, slice.UpperBound );
    }

    #endregion

    #region Editing

    /// <summary>
    /// Returns a copy of this slice at another temperature.
    /// </summary>
    public DaySlice ChangeTemperature( int temperatureId )
    {
      return new DaySlice( m_lowerBound, m_end, temperatureId );
    }

    /// <summary>
    /// Moves the start of the slice: the slice grows over its neighbours, or the time it leaves
    /// goes to the default temperature of its plan.
    /// </summary>
    public void MoveLowerBound( TimeSpan lowerBound )
    {
      Check.That<PreCondition>().WithId( "261210174207" ).IsTrue( lowerBound >= TimeSpan.Zero && lowerBound < m_end );

      var oldLowerBound = m_lowerBound;
      m_lowerBound = lowerBound;
      if( Owner == null )
        return;

      if( lowerBound < oldLowerBound )
        Owner._Paint( this );
      else if( lowerBound > oldLowerBound )
        Owner._Paint( new DaySlice( oldLowerBound, lowerBound, Owner.DefaultTemperatureId ) );
    }

    /// <summary>
    /// Moves the end of the slice (24:00 at most): the slice grows over its neighbours, or the time
    /// it leaves goes to the default temperature of its plan.
    /// </summary>
    public void MoveUpperBound( TimeSpan end )
    {
      Check.That<PreCondition>().WithId( "261210174208" ).IsTrue( end > m_lowerBound && end <= TimeSpan.FromDays( 1 ) );

      var oldEnd = m_end;
      m_end = end;
      if( Owner == null )
        return;

      if( end > oldEnd )
        Owner._Paint( this );
      else if( end < oldEnd )
        Owner._Paint( new DaySlice( end, oldEnd, Owner.DefaultTemperatureId ) );
    }

    /// <summary>
    /// Removes the slice from its plan: its time goes to the default temperature of the plan.
    /// </summary>
    public void Remove()
    {
      Check.That<PreCondition>().WithId( "261210174209" ).IsNotNull( Owner );

      Owner._Paint( new DaySlice( m_lowerBound, m_end, Owner.DefaultTemperatureId ) );
    }

    internal void _SetBounds( TimeSpan lowerBound, TimeSpan end )
    {
      m_lowerBound = lowerBound;
      m_end = end;
    }

    internal DaySlice _Clone()
    {
      return new DaySlice( m_lowerBound, m_end, m_temperatureId );
    }

    #endregion
  }
}
