/*
 * Holds the live state of one Slp plant as it is read from JSON under short DataMember keys.
 * Unlike PlantDataDTO, the mode is typed as eSlpPlantModeDTO rather than a raw int.
 */
using System;
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Velis
{
    /// <summary>
    /// The live state of an Slp plant.
    /// </summary>
    [DataContract]
    public class SlpPlantDataDTO
    {
        [DataMember(Name = "gw")]
        public string GatewayId { get; set; }

        [DataMember(Name = "on")]
        public bool On { get; set; }

        /// <summary>
        /// The enum is keyed "mode", the same key that PlantDataDTO and SePlantDataDTO read as an
        /// int.
        /// </summary>
        [DataMember(Name = "mode")]
        public eSlpPlantModeDTO PlantMode { get; set; }

        [DataMember(Name = "waterTemp")]
        public decimal WaterTemperature { get; set; }

        [DataMember(Name = "comfortTemp")]
        public decimal ComfortTemperature { get; set; }

        [DataMember(Name = "reducedTemp")]
        public decimal ReducedTemperature { get; set; }

        [DataMember(Name = "procReqTemp")]
        public decimal ProcessedRequestedTemperature { get; set; }

        [DataMember(Name = "opMode")]
        public eSlpOperativeModeDTO OperativeMode { get; set; }

        /// <summary>
        /// Nullable, so a frame that omits the date, or sends it as null, leaves no holiday set
        /// rather than a default date.
        /// </summary>
        [DataMember(Name = "holidayUntil")]
        public DateTime? HolidayUntil { get; set; }

        [DataMember(Name = "boostOn")]
        public bool BoostOn { get; set; }

        [DataMember(Name = "hpState")]
        public eSlpHpStateDTO HpState { get; set; }
    }
}
