using System;
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Velis.TimeProg
{
    /// <summary>
    /// Showers wanted ready at a time of day.
    /// </summary>
    [DataContract]
    public class ScheduledShowersDTO
    {
        [DataMember(Name = "time")]
        public TimeSpan TimeOfDay { get; set; }

        [DataMember(Name = "qty")]
        public int Quantity { get; set; }

        [DataMember(Name = "temp")]
        public decimal Temperature { get; set; }
    }
}
