using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Remote.TimeProg
{
    /// <summary>
    /// A slice of a remote daily plan: from which minute of the day which temperature holds.
    /// </summary>
    [DataContract]
    public class PackedDaySliceDTO
    {
        [DataMember(Name = "from")]
        public int FromMinute { get; set; }

        [DataMember(Name = "temp")]
        public int TemperatureId { get; set; }
    }
}
