/*
 * Maps a bus error to the short JSON keys given by each DataMember Name. Changing a key breaks
 * reading the cloud's data, while renaming a property does not.
 */
using System;
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// An error that a plant's bus reported through its gateway.
    /// </summary>
    [DataContract]
    public class BusErrorDTO
    {
        [DataMember(Name = "gw")]
        public string GatewayId { get; set; }

        /// <summary>
        /// The timestamp keeps the UTC meaning that its property name states.
        /// </summary>
        [DataMember(Name = "timestamp")]
        public DateTime UtcTimestamp { get; set; }

        [DataMember(Name = "fault")]
        public int FaultIndex { get; set; }

        [DataMember(Name = "mult")]
        public int Multiplicity { get; set; }

        [DataMember(Name = "code")]
        public string FaultCode { get; set; }

        /// <summary>
        /// Priority and IsBlocking exist here but not in BusErrorNotificationBase.
        /// </summary>
        [DataMember(Name = "pri")]
        public int Priority { get; set; }

        [DataMember(Name = "errDex")]
        public string ErrorDescription { get; set; }

        [DataMember(Name = "res")]
        public bool IsResettable { get; set; }

        [DataMember(Name = "blk")]
        public bool IsBlocking { get; set; }
    }
}
