/*
 * Holds the live state of one Velis plant as it is read from JSON. Each property is bound to a
 * short wire key by its DataMember name, so renaming a property leaves the wire format unchanged,
 * while changing a Name breaks matching with the sender.
 */
using System;
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Velis
{
    /// <summary>
    /// The live state of a Velis plant.
    /// </summary>
    [DataContract]
    public class PlantDataDTO
    {
        /// <summary>
        /// Uses the same "gw" key and string type as the Se, Slp and plant-list records.
        /// </summary>
        [DataMember(Name = "gw")]
        public string GatewayId { get; set; }

        [DataMember(Name = "on")]
        public bool On { get; set; }

        [DataMember(Name = "mode")]
        public int Mode { get; set; }

        /// <summary>
        /// Kept as a raw int. ePlantState gives 0 as idle and 1 as heating, but nothing here
        /// converts or checks the value.
        /// </summary>
        [DataMember(Name = "state")]
        public int State { get; set; }

        [DataMember(Name = "eco")]
        public bool EcoActive { get; set; }

        [DataMember(Name = "avShw")]
        public int AvailableShowers { get; set; }

        [DataMember(Name = "reqShw")]
        public int RequestedShowers { get; set; }

        [DataMember(Name = "temp")]
        public decimal WaterTemperature { get; set; }

        [DataMember(Name = "tmP1")]
        public TimeSpan TimeP1 { get; set; }

        [DataMember(Name = "shwP1")]
        public int ShowersP1 { get; set; }

        [DataMember(Name = "rmTm")]
        public TimeSpan RemainingTime { get; set; }

        [DataMember(Name = "maxAvShw")]
        public int MaxAvailableShowers { get; set; }

        [DataMember(Name = "maxReqShw")]
        public int MaxRequestableShowers { get; set; }

        [DataMember(Name = "procReqShw")]
        public int ProcessedRequestedShowers { get; set; }
    }
}
