using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UtilsLite.Diagnostics;

namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// The time programme of one day: slices, in order, that cover the whole day without overlapping;
  /// two neighbours never share a temperature (they are merged). A new plan is one slice at the
  /// default temperature.
  /// </summary>
  public class DailyPlan
  {
    private List<DaySlice> m_slices = new List<DaySlice>();
    private readonly int m_defaultTemperatureId;

    public DailyPlan( int defaultTemperatureId )
    {
      m_defaultTemperatureId = defaultTemperatureId;
      Clear();
    }

    #region Properties

    public int DefaultTemperatureId
    {
      get { return m_defaultTemperatureId; }
    }

    public IList<DaySlice> Slices
    {
      get { return new ReadOnlyCollection<DaySlice>( m_slices ); }
    }

    #endregion

    #region Queries

    /// <summary>
    /// The slice that holds the given time of day.
    /// </summary>
    public DaySlice SliceContaining( TimeSpan timeOfDay )
    {
      return m_slices.First( slice => slice.LowerBound <= timeOfDay && timeOfDay < slice.RoundedUpperBound );
    }

    #endregion

    #region Editing

    /// <summary>
    /// Puts the slice in the plan: it replaces the time it covers in the slices already there.
    /// </summary>
    public void Add( DaySlice slice )
    {
      Check.That<PreCondition>().WithId( "261210174301" ).IsNotNull( slice );
      Check.That<PreCondition>().WithId( "261210174302" ).IsTrue( slice.Owner == null );

      _Paint( slice );
    }

    /// <summary>
    /// Brings the plan back to one slice at the default temperature.
    /// </summary>
    public void Clear()
    {
      foreach( var old in m_slices )
      {
        old.Owner = null;
      }
      var slice = new DaySlice( TimeSpan.Zero, TimeSpan.FromDays( 1 ), m_defaultTemperatureId ) { Owner = this };
      m_slices = new List<DaySlice> { slice };
    }

    /// <summary>
    /// Makes this plan a copy of the slices of another one.
    /// </summary>
    public void CopyFrom( DailyPlan source )
    {
      Check.That<PreCondition>().WithId( "261210174303" ).IsNotNull( source );

      Clear();
      foreach( var slice in source.m_slices )
      {
        _Paint( slice._Clone() );
      }
    }

    public DailyPlan Clone()
    {
      var result = new DailyPlan( m_defaultTemperatureId );
      result.CopyFrom( this );
      return result;
    }

    /// <summary>
    /// Lays the slice over the plan: the slices it overlaps are cut or dropped, then neighbours at
    /// the same temperature are merged.
    /// </summary>
    internal void _Paint( DaySlice painted )
    {
      var from = painted.LowerBound;
      var to = painted.RoundedUpperBound;
      var result = new List<DaySlice>( m_slices.Count + 2 );

      foreach( var slice in m_slices )
      {
        if( ReferenceEquals( slice, painted ) )
          continue;

        var start = slice.LowerBound;
        var end = slice.RoundedUpperBound;
        if( end <= from || start >= to )
        {
          result.Add( slice );
          continue;
        }

        bool kept = false;
        if( start < from )
        {
          slice._SetBounds( start, from );
          result.Add( slice );
          kept = true;
        }
        if( end > to )
        {
          if( kept )
          {
            result.Add( new DaySlice( to, end, slice.TemperatureId ) { Owner = this } );
          }
          else
          {
            slice._SetBounds( to, end );
            result.Add( slice );
            kept = true;
          }
        }
        if( !kept )
        {
          slice.Owner = null;
        }
      }

      painted.Owner = this;
      result.Add( painted );
      result.Sort( ( x, y ) => x.LowerBound.CompareTo( y.LowerBound ) );

      m_slices = new List<DaySlice>( result.Count );
      foreach( var slice in result )
      {
        var last = m_slices.LastOrDefault();
        if( last != null && last.TemperatureId == slice.TemperatureId )
        {
          last._SetBounds( last.LowerBound, slice.RoundedUpperBound );
          slice.Owner = null;
        }
        else
        {
          m_slices.Add( slice );
        }
      }
    }

    #endregion

    #region Equality

    /// <summary>
    /// Two daily plans are equal when their slices have the same bounds and temperatures.
    /// </summary>
    public override bool Equals( object obj )
    {
      var other = obj as DailyPlan;
      if( other == null )
        return false;
      if( other.m_slices.Count != m_slices.Count )
        return false;

      for( int index = 0; index < m_slices.Count; index++ )
      {
        var x = m_slices[index];
        var y = other.m_slices[index];
        if( x.LowerBound != y.LowerBound || x.RoundedUpperBound != y.RoundedUpperBound || x.TemperatureId != y.TemperatureId )
          return false;
      }
      return true;
    }

    public override int GetHashCode()
    {
      int result = 17;

      foreach( var slice in m_slices )
      {
        result = 397 * result ^ slice.LowerBound.GetHashCode();
        result = 397 * result ^ slice.RoundedUpperBound.GetHashCode();
        result = 397 * result ^ slice.TemperatureId;
      }

      return result;
    }

    #endregion
  }
}
