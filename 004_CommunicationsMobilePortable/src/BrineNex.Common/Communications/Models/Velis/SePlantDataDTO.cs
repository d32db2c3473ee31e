/*
 * Holds the live state of one Se plant as it is read from JSON. The keys are the DataMember names,
 * not the property names. It shares "gw", "on", "mode", "temp" and "avShw" with PlantDataDTO.
 */
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Velis
{
    /// <summary>
    /// The live state of a Se plant.
    /// </summary>
    [DataContract]
    public class SePlantDataDTO
    {
        [DataMember(Name = "gw")]
        public string GatewayId { get; set; }

        [DataMember(Name = "on")]
        public bool On { get; set; }

        [DataMember(Name = "mode")]
        public int Mode { get; set; }

        [DataMember(Name = "temp")]
        public decimal WaterTemperature { get; set; }

        [DataMember(Name = "procReqTemp")]
        public decimal ProcessedRequestedTemperature { get; set; }

        [DataMember(Name = "reqTemp")]
        public decimal RequestedTemperature { get; set; }

        [DataMember(Name = "boostReqTemp")]
        public decimal BoostRequestedTemperature { get; set; }

        /// <summary>
        /// A plain flag, so a frame without "antiLeg" leaves it false.
        /// </summary>
        [DataMember(Name = "antiLeg")]
        public bool AntilegionellaRunning { get; set; }

        [DataMember(Name = "heatReq")]
        public bool HeatRequest { get; set; }

        [DataMember(Name = "avShw")]
        public int AvailableShowers { get; set; }
    }
}
