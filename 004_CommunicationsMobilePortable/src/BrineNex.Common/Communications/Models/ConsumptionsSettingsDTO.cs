/*
 * Holds a plant's consumption costs as a data contract with short JSON keys. The enum members
 * carry the currency and the gas type and unit.
 */
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The energy prices a plant's consumption reports are costed with.
    /// </summary>
    [DataContract]
    public class ConsumptionsSettingsDTO
    {
        [DataMember(Name = "currency")]
        public eCurrencyDTO Currency { get; set; }

        [DataMember(Name = "gasType")]
        public eGasTypeDTO GasType { get; set; }

        [DataMember(Name = "gasEnergyUnit")]
        public eGasEnergyUnitDTO GasEnergyUnit { get; set; }

        /// <summary>
        /// The costs are nullable, so an unset price stays null and is kept apart from a price of
        /// 0.
        /// </summary>
        [DataMember(Name = "elecCost")]
        public double? ElectricityCost { get; set; }

        [DataMember(Name = "gasCost")]
        public double? GasCost { get; set; }
    }
}
