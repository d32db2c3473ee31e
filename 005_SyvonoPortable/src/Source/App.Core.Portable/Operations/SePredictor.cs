/*
 * Recomputes ProcessedRequestedTemperature and HeatRequest in place from On, Mode, the
 * temperatures, a plant setting and the weekly time program. Callers save the changed object
 * afterwards. The Green case also caps RequestedTemperature. Any mode not handled in the switch
 * throws ArgumentOutOfRangeException.
 */
using System;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
	public class SePredictor : ISePredictor
	{
		#region Fields

		private const decimal k_offTemperature = -1;
		public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
		public readonly Injectable<IClock> Clock = new Injectable<IClock>();
		public readonly Injectable<IWheCalculatorFactory> WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();

		#endregion

		#region Public methods

		public void Predict(SePlantData plantData)
		{
			Check.That<PreCondition>()
				.WithId("170711114827").IsNotNull(plantData);

			if (!plantData.On)
			{
				// Being off overrides every mode: the processed temperature becomes the -1
				// constant and no heat is requested.
				plantData.ProcessedRequestedTemperature = k_offTemperature;
				plantData.HeatRequest = false;
				return;
			}

			var plant = Database._.Plants.Get(plantData.GatewayId);

			switch (plantData.Mode)
			{
				case eSePlantMode.Imemory:
					plantData.ProcessedRequestedTemperature = plantData.RequestedTemperature;
					plantData.HeatRequest = false;

					// Heat is requested only when the water is below the requested temperature and
					// the request exceeds 16; e.g. water 40 with requested 50 gives true, while
					// requested 15 gives false.
					if (plantData.WaterTemperature < plantData.RequestedTemperature &&
					    plantData.RequestedTemperature > 16)
					{
						plantData.HeatRequest = true;
					}
					break;

				case eSePlantMode.Green:
					plantData.ProcessedRequestedTemperature = plantData.RequestedTemperature;

					// Both the processed and the stored requested temperature are capped at the
					// MaxComfortTemperatureLim setting; e.g. requested 60 with a limit of 55
					// leaves both at 55.
					var plantSetting = Database._.PlantSettings.Get(
							plantData.GatewayId, ePlantSettingId.MaxComfortTemperatureLim).Value;

					if (plantData.ProcessedRequestedTemperature > plantSetting)
					{
						plantData.ProcessedRequestedTemperature = plantSetting;
					}

					if (plantData.RequestedTemperature > plantSetting)
					{
						plantData.RequestedTemperature = plantSetting;
					}

					plantData.HeatRequest = false;

					if (plantData.WaterTemperature < plantData.RequestedTemperature &&
						plantData.RequestedTemperature > 16)
					{
						plantData.HeatRequest = true;
					}
					break;

				case eSePlantMode.DailyProgAutoOcho:
				case eSePlantMode.DailyProgManOcho:
				case eSePlantMode.ShowerAutoOcho:
				case eSePlantMode.ShowerManOcho:
					var day = plant.LocalTime(Clock._);
					var weeklyPlan = Database._.TimeProgs.GetOrDefault(plantData.GatewayId).WeeklyPlan;
					var progSetpoint = weeklyPlan.NearestTemperatureSetpoint(day);

					// With no setpoint in the weekly plan, heating stays off and the processed
					// temperature is 16.
					if (progSetpoint == null)
					{
						plantData.HeatRequest = false;
						plantData.ProcessedRequestedTemperature = 16;
						break;
					}

					var wheCalculator = WheCalculatorFactory._.Create(plant.GatewayId);
					var waterTemperature = plantData.WaterTemperature;
					var heatingTimeRequired = wheCalculator.TimeRequiredToHeatWater(waterTemperature, progSetpoint.Item2);
					var heatingTimeRemaining = progSetpoint.Item1.Subtract(day);

					// Heat starts once the time left until the setpoint (Item1) is no more than
					// the time needed to heat the water to its temperature (Item2); e.g. a
					// setpoint 30 minutes away at 55, needing 45 minutes, gives true and a
					// processed temperature of 55.
					plantData.HeatRequest = heatingTimeRemaining <= heatingTimeRequired &&
											plantData.RequestedTemperature > 16;

					if (plantData.HeatRequest)
					{
						plantData.ProcessedRequestedTemperature = progSetpoint.Item2;
						break;
					}

					plantData.ProcessedRequestedTemperature = 16;
					break;

				case eSePlantMode.BoostTemporary:
				case eSePlantMode.BoostPermanent:
					// Boost modes use BoostRequestedTemperature and have no 16 threshold.
					plantData.ProcessedRequestedTemperature = plantData.BoostRequestedTemperature;
					plantData.HeatRequest = false;

					if (plantData.WaterTemperature < plantData.BoostRequestedTemperature)
					{
						plantData.HeatRequest = true;
					}
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		#endregion
	}
}
