/*
 * Works out, on the device, what temperature an Slp water heater should aim for and whether it
 * should request heating, and writes the answer into ProcessedRequestedTemperature and HpState of
 * the given plant data. Predict reads plant settings, the plant's local time from the injected
 * clock and the weekly time program through the injected database. It picks a target from the
 * on/off state, holiday, boost, plant mode and operative mode. It then compares that target with
 * the water temperature to set or withdraw the heat request.
 */
using System;
using System.Linq;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using BrineNex.Common.Utils;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    #region Class SlpPredictor
    public class SlpPredictor : ISlpPredictor
    {
        #region Constants
        /// <summary>
        /// Target used when the plant is off or on holiday; because a request needs a target above
        /// this value, a target of exactly 16 never starts heating.
        /// </summary>
        private static readonly decimal k_offTemperature = 16;
        #endregion

        #region Fields
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();
        #endregion

        #region Static methods
        /// <summary>
        /// Only moves Pending back to Off; any other state is left as it is.
        /// </summary>
        private static void _TryResetHeatRequest(SlpPlantData plantData)
        {
            if (plantData.HpState == eSlpHpState.Pending)
            {
                plantData.HpState = eSlpHpState.Off;
            }
        }

        /// <summary>
        /// Only moves Off to Pending; a state already past Off is not touched.
        /// </summary>
        private static void _TrySetHeatRequest(SlpPlantData plantData)
        {
            if (plantData.HpState == eSlpHpState.Off)
            {
                plantData.HpState = eSlpHpState.Pending;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the temperature gap divided by the stored heat speed in degrees per hour,
        /// expressed in minutes; e.g. 40 to 55 at 10 per hour gives 15*60/10 = 90 minutes. When the
        /// water is already at or above the target, the result is zero.
        /// </summary>
        private TimeSpan _CalculateTimeRequiredToHeatWater(string gatewayId, decimal fromTemp, decimal toTemp)
        {
            if (fromTemp >= toTemp)
            {
                return TimeSpan.Zero;
            }
            decimal deltaTemp = (toTemp - fromTemp);
            decimal heatSpeed = Database.@_.PlantSettings.Get(gatewayId, ePlantSettingId.HeatSpeedDegreeByHour).Value;
            return TimeSpan.FromMinutes((double)(deltaTemp * 60 / heatSpeed));
        }
        #endregion

        #region ISlpPredictor implementation
        public void Predict(SlpPlantData plantData)
        {
            Check.That<PreCondition>().WithId("170711114827").IsNotNull(plantData);
            // Read before any branch; it caps the target in ExtremeEconomy unless boost is on.
            decimal heatingThreshold = Database.@_.PlantSettings.Get(plantData.GatewayId, ePlantSettingId.HeatingThreshold).Value;
            if (!plantData.On)
            {
                plantData.ProcessedRequestedTemperature = k_offTemperature;
                _TryResetHeatRequest(plantData);
                return;
            }
            Plant plant = Database.@_.Plants.Get(plantData.GatewayId);
            DateTime localTime = plant.LocalTime(Clock.@_);
            // A holiday end still in the future makes the plant behave as off, but boost overrides
            // it.
            if (plantData.HolidayUntil > localTime && !plantData.BoostOn)
            {
                plantData.ProcessedRequestedTemperature = k_offTemperature;
                _TryResetHeatRequest(plantData);
                return;
            }
            decimal waterTemp = plantData.WaterTemperature;
            decimal reducedTemp = plantData.ReducedTemperature;
            decimal comfortTemp = plantData.ComfortTemperature;
            if (plantData.PlantMode == eSlpPlantMode.Program)
            {
                bool preHeatOn = Database.@_.PlantSettings.Get(plantData.GatewayId, ePlantSettingId.PreHeatOnSetting).Value != 0;
                var weeklyPlan = Database.@_.SlpTimeProgs.GetOrDefault(plantData.GatewayId).WeeklyPlan;
                // The slice of today's plan that contains the current time chooses reduced when
                // its id is Reduced, and comfort for any other id.
                decimal requestedTemp = (weeklyPlan[localTime.DayOfWeek].SliceContaining(localTime.TimeOfDay).TemperatureId == (int)eProgrammedTemperature.Reduced)
                    ? reducedTemp
                    : comfortTemp;
                // Boost wins over the plan: comfort target, no pre-heat and no threshold cap.
                if (plantData.BoostOn)
                {
                    preHeatOn = false;
                    requestedTemp = comfortTemp;
                }
                else if (plantData.OperativeMode == eSlpOperativeMode.ExtremeEconomy)
                {
                    if (requestedTemp > heatingThreshold)
                    {
                        requestedTemp = heatingThreshold;
                    }
                }
                // Pre-heat looks only at the first upcoming slice and starts heating early when
                // waiting would miss it; e.g. water 40 and next slice comfort 55 starting in 60
                // minutes, at heat speed 10, needs 90 minutes, which is more than 60, so the
                // target becomes 55 now.
                if (preHeatOn)
                {
                    var nextSlice = weeklyPlan.NextSlicesFromNowOn(localTime).First();
                    decimal nextSliceTemp = (nextSlice.Item3 == (int)eProgrammedTemperature.Reduced)
                        ? reducedTemp
                        : comfortTemp;
                    TimeSpan timeRemainingForNextSlice = nextSlice.Item1.Subtract(localTime);
                    TimeSpan timeRequiredToHeat = _CalculateTimeRequiredToHeatWater(plantData.GatewayId, waterTemp, nextSliceTemp);
                    if (timeRemainingForNextSlice < timeRequiredToHeat
                       && nextSliceTemp > waterTemp)
                    {
                        requestedTemp = nextSliceTemp;
                    }
                }
                plantData.ProcessedRequestedTemperature = requestedTemp;
            }
            else
            {
                // Outside program mode the target starts at comfort, and only ExtremeEconomy
                // without boost lowers it to the threshold; the other listed modes keep comfort.
                plantData.ProcessedRequestedTemperature = comfortTemp;
                switch (plantData.OperativeMode)
                {
                    case eSlpOperativeMode.ExtremeEconomy:
                        if (!plantData.BoostOn &&
                            plantData.ProcessedRequestedTemperature > heatingThreshold)
                        {
                            plantData.ProcessedRequestedTemperature = heatingThreshold;
                        }
                        break;
                    case eSlpOperativeMode.Boost:
                    case eSlpOperativeMode.Economy:
                    case eSlpOperativeMode.Comfort:
                    case eSlpOperativeMode.Boiler:
                        break;
                }
            }
            // Heating is requested only when the water is colder than the target and the target is
            // above the off temperature; otherwise a pending request is withdrawn.
            if ((waterTemp < plantData.ProcessedRequestedTemperature) &&
                (plantData.ProcessedRequestedTemperature > k_offTemperature))
            {
                _TrySetHeatRequest(plantData);
            }
            else
            {
                _TryResetHeatRequest(plantData);
            }
        }
        #endregion
    }
    #endregion
}
