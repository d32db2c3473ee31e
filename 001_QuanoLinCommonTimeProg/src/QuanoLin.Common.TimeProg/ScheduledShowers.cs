/*
 * Holds one scheduled showers entry under short serialized keys; Clone, Equals and GetHashCode all
 * cover the same three fields, which DailyPlan's order-free comparison relies on.
 */
using System;
using System.Runtime.Serialization;

namespace QuanoLin.Common.TimeProg
{
  /// <summary>
  /// Showers scheduled at a time of the day: how many (<see cref="Quantity"/>) or at which water
  /// temperature (<see cref="Temperature"/>, -1 when not set).
  /// </summary>
  [DataContract]
  public class ScheduledShowers
  {
    public ScheduledShowers()
    {
      // -1 marks the temperature as not set.
      this.Temperature = -1m;
    }

    [DataMember( Name = "t" )]
    public TimeSpan TimeOfDay { get; set; }

    [DataMember( Name = "q" )]
    public int Quantity { get; set; }

    [DataMember( Name = "tmp" )]
    public decimal Temperature { get; set; }

    /// <summary>
    /// Any value at or below zero, the -1 set by the constructor included, counts as not set.
    /// </summary>
    public bool IsValidTemperature()
    {
      return Temperature > 0m;
    }

    public ScheduledShowers Clone()
    {
      return new ScheduledShowers
      {
        TimeOfDay = TimeOfDay,
        Quantity = Quantity,
        Temperature = Temperature,
      };
    }

    public override bool Equals( object obj )
    {
      var other = obj as ScheduledShowers;
      if( other == null )
        return false;

      return TimeOfDay == other.TimeOfDay
        && Quantity == other.Quantity
        && Temperature == other.Temperature;
    }

    public override int GetHashCode()
    {
      int result = TimeOfDay.GetHashCode();
      result = 397 * result ^ Quantity;
      result = 397 * result ^ Temperature.GetHashCode();
      return result;
    }
  }
}
