using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// The slices shared by some days of a packed weekly plan.
  /// </summary>
  [DataContract]
  public class PackedDailyPlan
  {
    public PackedDailyPlan()
    {
      this.Days = new List<DayOfWeek>();
      this.Slices = new List<PackedDaySlice>();
    }

    [DataMember( Name = "d" )]
    public IList<DayOfWeek> Days { get; set; }

    [DataMember( Name = "s" )]
    public IList<PackedDaySlice> Slices { get; set; }
  }
}
