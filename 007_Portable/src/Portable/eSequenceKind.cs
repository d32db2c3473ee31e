/*
 * Twelve sequence kind codes, 1 to 12, stored as text.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eSequenceKind
    {
        Ch = 1,
        Dhw = 2,
        Cool = 3,
        Solar = 4,
        ChHeatingPumpElec = 5,
        ChResistorElec = 6,
        ChBoilerGas = 7,
        DhwHeatingPumpElec = 8,
        DhwResistorElec = 9,
        DhwBoilerGas = 10,
        ChVmcElec = 11,
        CoolVmcElec = 12,
        /// <summary>
        /// The consumption names are aliases: KwhConsumption, HotConsumption and Consumption equal
        /// Dhw, while ElConsumption and GasConsumption equal 9 and 10.
        /// </summary>
        KwhConsumption = Dhw,
        ElConsumption = DhwResistorElec,
        GasConsumption = DhwBoilerGas,
        HotConsumption = Dhw,
        Consumption = Dhw
    }
}
