/*
 * Fills in a plant data record's derived fields in place: the processed requested temperature,
 * whether heat is requested, and the remaining time. These come from the record's on/off state,
 * eco flag and mode. Off and eco return early. Manual mode compares the water temperature with the
 * requested one. The time, temperature, weather and program modes look up the nearest weekly
 * setpoint and ask a per-gateway calculator how long heating would take. They request heat only
 * once the time left before the setpoint fits within that heating time.
 */
using System;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class MedPredictor : IMedPredictor
    {
        /// <summary>
        /// Written as the processed temperature whenever the plant is off.
        /// </summary>
        private static readonly decimal k_offTemperature = -1;

        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();
        public readonly Injectable<IWheCalculatorFactory> WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();

        public void Predict(MedPlantData plantData)
        {
            Check.That<PreCondition>().WithId("170711114818").IsNotNull(plantData);

            // When off, RemainingTime is left as it was; only the temperature and heat request are
            // reset.
            if (!plantData.On)
            {
                plantData.ProcessedRequestedTemperature = k_offTemperature;
                plantData.HeatRequest = false;
                return;
            }

            // In eco, HeatRequest is left unchanged; only the temperature and an undefined
            // remaining time are set.
            if (plantData.EcoActive)
            {
                plantData.ProcessedRequestedTemperature = plantData.RequestedTemperature;
                plantData.RemainingTime = PlantData.UndefinedRemainingTime;
                return;
            }

            var plant = Database._.Plants.Get(plantData.GatewayId);

            switch (plantData.Mode)
            {
                case eMedPlantMode.Manual:
                {
                    plantData.ProcessedRequestedTemperature = plantData.RequestedTemperature;
                    plantData.HeatRequest = false;

                    // Example: water 40 and requested 50 gives a heat request with undefined
                    // remaining time. A requested temperature of 16 or lower never requests heat.
                    if (plantData.WaterTemperature < plantData.RequestedTemperature && plantData.RequestedTemperature > 16)
                    {
                        plantData.HeatRequest = true;
                        plantData.RemainingTime = PlantData.UndefinedRemainingTime;
                    }
                    else
                    {
                        plantData.RemainingTime = TimeSpan.Zero;
                    }

                    break;
                }

                case eMedPlantMode.Time:
                case eMedPlantMode.Temperature:
                case eMedPlantMode.Weather:
                case eMedPlantMode.Program:
                {
                    var localTime = plant.LocalTime(Clock._);
                    var setpoint = Database._.TimeProgs.GetOrDefault(plantData.GatewayId)
                        .WeeklyPlan.NearestTemperatureSetpoint(localTime);

                    // With no upcoming setpoint, the plant falls back to no heat request, zero
                    // remaining time and 16 as the processed temperature.
                    if (setpoint == null)
                    {
                        plantData.HeatRequest = false;
                        plantData.RemainingTime = TimeSpan.Zero;
                        plantData.ProcessedRequestedTemperature = 16;
                        return;
                    }

                    var calculator = WheCalculatorFactory._.Create(plant.GatewayId);
                    var waterTemperature = plantData.WaterTemperature;
                    var requiredTime = calculator.TimeRequiredToHeatWater(waterTemperature, setpoint.Item2);
                    // Time left until the setpoint, measured in the plant's local time.
                    var remainingTime = setpoint.Item1.Subtract(localTime);

                    // Example: setpoint 120 minutes away and 90 minutes needed means no heat yet.
                    // At 80 minutes away, heat is requested with RemainingTime 80 minutes. The
                    // threshold of 16 is checked against RequestedTemperature, not the setpoint
                    // value.
                    plantData.HeatRequest = remainingTime <= requiredTime && plantData.RequestedTemperature > 16;

                    if (plantData.HeatRequest)
                    {
                        plantData.RemainingTime = remainingTime;
                        plantData.ProcessedRequestedTemperature = setpoint.Item2;
                    }
                    else
                    {
                        plantData.RemainingTime = TimeSpan.Zero;
                        plantData.ProcessedRequestedTemperature = 16;
                    }
                    break;
                }

                default:
                    // Any mode not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
