using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Velis.TimeProg
{
    /// <summary>
    /// The days of the week that share the same scheduled showers.
    /// </summary>
    [DataContract]
    public class PackedDailyPlanDTO
    {
        [DataMember(Name = "days")]
        public IList<DayOfWeek> Days { get; set; }

        [DataMember(Name = "shws")]
        public IList<ScheduledShowersDTO> ScheduledShowers { get; set; }
    }
}
