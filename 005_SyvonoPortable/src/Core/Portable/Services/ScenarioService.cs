/*
 * Copies a scenario's weekly plan into a time program after bringing each shower entry within the
 * plant's limits.
 */
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using System;
using System.Linq;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Services
{
	public class ScenarioService : IScenarioService
	{
		public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();

		public readonly Injectable<IWheCalculatorFactory> WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();

		/// <summary>
		/// Works on plan, the result of Clone, and only assigns destination.WeeklyPlan at the end.
		/// </summary>
		public void Apply(Scenario source, TimeProg destination)
		{
			Check.That<PreCondition>()
				.WithId("180323082458").IsNotNull(source)
				.WithId("180323082506").IsNotNull(destination)
				.WithId("180323082753").IsNotNullOrEmpty(destination.GatewayId, true);

			var gatewayId = destination.GatewayId;

			var plan = source.WeeklyPlan.Clone();
			var plant = Database.V.Plants.Get(gatewayId);
			// Temperature-setpoint plants cap temperatures and then derive quantities from them;
			// other plants cap only the quantity.
			if (WheTypeHelper.UseTemperatureAsSetpoint(plant.WheType))
			{
				decimal maxTemperature;
				var calc = WheCalculatorFactory.V.Create(gatewayId);
				var settings = Database.V.PlantSettings.Where(gatewayId);
				// First throws if the needed setting is absent, whether that is
				// ThermostatWaterSetPoint for ThermoStato or MaxWaterTemperature for the rest.
				if (plant.WheType == eWheType.ThermoStato)
					maxTemperature = settings.First(x => x.SettingId == ePlantSettingId.ThermostatWaterSetPoint).Value;
				else
					maxTemperature = settings.First(x => x.SettingId == ePlantSettingId.MaxWaterTemperature).Value;

				// A valid temperature is capped, so 70 with a maximum of 60 becomes 60. An invalid
				// one is computed from the shower count.
				plan.SelectMany(x => x.Value).Each(shw =>
					shw.Temperature = shw.IsValidTemperature() ? Math.Min(maxTemperature, shw.Temperature) : calc.TemperatureFromShowers(shw.Quantity));

				// This runs after the temperature pass so that each quantity matches the final,
				// capped temperature.
				plan.SelectMany(x => x.Value).Each(shw =>
					shw.Quantity = calc.ShowersFromTemperature(shw.Temperature));
			}
			else
			{
				// For example, 8 requested showers with a MaxRequestableShowers of 5 become 5.
				var maxRequestableShowers = Database.V.PlantData.Get(gatewayId).MaxRequestableShowers;
				plan.SelectMany(x => x.Value).Each(shw =>
						shw.Quantity = Math.Min(shw.Quantity, maxRequestableShowers));
			}
			destination.WeeklyPlan = plan;
		}
	}
}
