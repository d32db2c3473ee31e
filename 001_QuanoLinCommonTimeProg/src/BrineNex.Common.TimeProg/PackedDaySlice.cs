using System;
using System.Runtime.Serialization;

namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// A slice as sent and stored: its start and temperature; it ends where the next one starts.
  /// </summary>
  [DataContract]
  public class PackedDaySlice
  {
    public PackedDaySlice( TimeSpan fromTime, int temperatureId )
    {
      FromTime = fromTime;
      TemperatureId = temperatureId;
    }

    [DataMember( Name = "fromTime" )]
    public TimeSpan FromTime { get; private set; }

    [DataMember( Name = "temperatureId" )]
    public int TemperatureId { get; private set; }
  }
}
