/*
 * Carries a weekly time programme as daily plans. Each daily plan lists its days and their time
 * slices. The allowed and default temperatures are given by integer ids, and the temperature scale
 * is described by a decimal base and tick.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Remote.TimeProg
{
    /// <summary>
    /// A remote (Slp) weekly time programme packed for the wire: daily plans grouped by equal days.
    /// </summary>
    [DataContract]
    public class PackedWeeklyPlanDTO
    {
        /// <summary>
        /// Each entry groups the days of the week that share one list of slices.
        /// </summary>
        [DataMember(Name = "plans")]
        public IList<PackedDailyPlanDTO> DailyPlans { get; set; }

        [DataMember(Name = "allowedTemp")]
        public IList<int> AllowedTemperatureIds { get; set; }

        /// <summary>
        /// The default temperature is an id, like the entries of AllowedTemperatureIds, not a
        /// temperature value.
        /// </summary>
        [DataMember(Name = "defaultTemp")]
        public int DefaultTemperatureId { get; set; }

        [DataMember(Name = "baseTemp")]
        public decimal BaseTemp { get; set; }

        [DataMember(Name = "tick")]
        public decimal Tick { get; set; }

        /// <summary>
        /// This field is the limit on switches per day that the programme carries.
        /// </summary>
        [DataMember(Name = "maxSwitches")]
        public int MaxDailySwitches { get; set; }

        [DataMember(Name = "ext")]
        public bool IsExtended { get; set; }

        /// <summary>
        /// The nested pilot-wire extras hold the comfort and reduced temperatures and the programme
        /// type as text.
        /// </summary>
        [DataMember(Name = "pilot")]
        public PilotExtrasDTO PilotExtras { get; set; }
    }
}
