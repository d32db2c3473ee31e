using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum ePlantSettingId
    {
        SeAntilegionellaOnOff = 1,
        SeMaxSetpointTemperature,
        SeMaxSetpointTemperatureMin,
        SeMaxSetpointTemperatureMax,
        SePermanentBoostOnOff,
        SeAntiCoolingTemperature,
        SeAntiCoolingTemperatureMin,
        SeAntiCoolingTemperatureMax,
        SeAntiCoolingOnOff,
        SeNightModeOnOff,
        SeNightBeginAsMinutes,
        SeNightEndAsMinutes,
        SeHeatingRate,
        SeMaxGreenSetpointTemperature,
        SeNightBeginMinAsMinutes,
        SeNightBeginMaxAsMinutes,
        SeNightEndMinAsMinutes,
        SeNightEndMaxAsMinutes,
        MedAntilegionellaOnOff,
        MedHeatingRate,
        MedMaxSetpointTemperature,
        MedMaxSetpointTemperatureMin,
        MedMaxSetpointTemperatureMax,
        SlpMaxGreenTemperature,
        SlpMaxSetpointTemperature,
        SlpMaxSetpointTemperatureMin,
        SlpMaxSetpointTemperatureMax,
        SlpMinSetpointTemperature,
        SlpMinSetpointTemperatureMin,
        SlpMinSetpointTemperatureMax,
        SlpAntilegionellaOnOff,
        SlpPreHeatingOnOff,
        SlpHeatingRate,
        SlpHcHpMode,
        WheMarket
    }
}
