namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The id of a plant setting read or written through the plant settings calls.
    /// </summary>
    /// <remarks>
    /// Mirrors the member names of QuanoLin.Mobile.Entities.ePlantSettingId, so EnumMapper maps the two by name.
    /// </remarks>
    public enum ePlantSettingIdDTO
    {
        SeAntilegionellaOnOff = 1,
        SeMaxSetpointTemperature = 2,
        SeMaxSetpointTemperatureMin = 3,
        SeMaxSetpointTemperatureMax = 4,
        SePermanentBoostOnOff = 5,
        SeAntiCoolingTemperature = 6,
        SeAntiCoolingTemperatureMin = 7,
        SeAntiCoolingTemperatureMax = 8,
        SeAntiCoolingOnOff = 9,
        SeNightModeOnOff = 10,
        SeNightBeginAsMinutes = 11,
        SeNightEndAsMinutes = 12,
        SeHeatingRate = 13,
        SeMaxGreenSetpointTemperature = 14,
        SeNightBeginMinAsMinutes = 15,
        SeNightBeginMaxAsMinutes = 16,
        SeNightEndMinAsMinutes = 17,
        SeNightEndMaxAsMinutes = 18,
        MedAntilegionellaOnOff = 19,
        MedHeatingRate = 20,
        MedMaxSetpointTemperature = 21,
        MedMaxSetpointTemperatureMin = 22,
        MedMaxSetpointTemperatureMax = 23,
        SlpMaxGreenTemperature = 24,
        SlpMaxSetpointTemperature = 25,
        SlpMaxSetpointTemperatureMin = 26,
        SlpMaxSetpointTemperatureMax = 27,
        SlpMinSetpointTemperature = 28,
        SlpMinSetpointTemperatureMin = 29,
        SlpMinSetpointTemperatureMax = 30,
        SlpAntilegionellaOnOff = 31,
        SlpPreHeatingOnOff = 32,
        SlpHeatingRate = 33,
        SlpHcHpMode = 34,
        WheMarket = 35
    }
}
