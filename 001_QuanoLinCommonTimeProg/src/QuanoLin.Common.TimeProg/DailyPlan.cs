using System;
using System.Collections.Generic;
using System.Linq;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Common.TimeProg
{
  /// <summary>
  /// The showers scheduled in one day of a <see cref="WeeklyPlan"/>.
  /// </summary>
  public class DailyPlan : List<ScheduledShowers>, IValidatable
  {
    public void AddShowers( TimeSpan timeOfDay, int quantity )
    {
      Add( new ScheduledShowers { TimeOfDay = timeOfDay, Quantity = quantity } );
    }

    /// <summary>
    /// Every showers item lies within the day, at most one a time of the day.
    /// </summary>
    public void Validate()
    {
      foreach( var showers in this )
      {
        Check.That<Invariant>().WithId( "261210174101" ).IsNotNull( showers );
        Check.That<Invariant>().WithId( "261210174102" )
          .IsTrue( showers.TimeOfDay >= TimeSpan.Zero && showers.TimeOfDay < TimeSpan.FromDays( 1 ) );
      }
      Check.That<Invariant>().WithId( "261210174103" )
        .IsTrue( this.Select( x => x.TimeOfDay ).Distinct().Count() == Count );
    }

    public DailyPlan Clone()
    {
      var result = new DailyPlan();
      result.AddRange( this.Select( x => x.Clone() ) );
      return result;
    }

    /// <summary>
    /// Two daily plans are equal when they schedule the same showers, whatever their order.
    /// </summary>
    public override bool Equals( object obj )
    {
      var other = obj as DailyPlan;
      if( other == null )
        return false;

      return this.OrderBy( x => x.TimeOfDay ).SequenceEqual( other.OrderBy( x => x.TimeOfDay ) );
    }

    public override int GetHashCode()
    {
      int result = 17;

      foreach( var showers in this.OrderBy( x => x.TimeOfDay ) )
      {
        result = 397 * result ^ showers.GetHashCode();
      }

      return result;
    }
  }
}
