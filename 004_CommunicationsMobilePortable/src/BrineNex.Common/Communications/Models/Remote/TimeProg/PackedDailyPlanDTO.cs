using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Remote.TimeProg
{
    /// <summary>
    /// The days of the week that share the same slices of a remote time programme.
    /// </summary>
    [DataContract]
    public class PackedDailyPlanDTO
    {
        [DataMember(Name = "days")]
        public IList<DayOfWeek> Days { get; set; }

        [DataMember(Name = "slices")]
        public IList<PackedDaySliceDTO> Slices { get; set; }
    }
}
