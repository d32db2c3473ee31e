using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Velis.TimeProg
{
    /// <summary>
    /// A Velis weekly shower programme packed for the wire: daily plans grouped by equal days.
    /// </summary>
    [DataContract]
    public class PackedWeeklyPlanDTO
    {
        [DataMember(Name = "plans")]
        public IList<PackedDailyPlanDTO> DailyPlans { get; set; }
    }
}
