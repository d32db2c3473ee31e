/*
 * Wraps a real plant-data proxy and, on each call, either forwards to it or fakes the answer when
 * the app state reports demo mode. In demo mode every method first waits for Delay, honouring the
 * cancellation token, and then returns a success result with status 200. Reads build their payload
 * from the local database, the probe value, a per-gateway calculator and the injected boiler
 * manager demo. Writes change nothing here and return a null payload. Demo mode is checked again
 * on each call, so switching it takes effect on the next request.
 */
namespace QuanoLin.Mobile.Demo
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;

	using BrineNex.Common.Communications.Models;
	using BrineNex.Common.Communications.Models.Velis;

	using QuanoLin.Mobile.Communications;
	using QuanoLin.Mobile.Communications.Proxies;
	using QuanoLin.Mobile.Entities;

	using UtilsLite;
	using UtilsLite.Diagnostics;
	using UtilsLite.Patterns;

	public class SePlantDataProxyDemo : ProxyDemoBase, ISePlantDataProxy
	{
		/// <summary>
		/// Supplies the demo heat request and processed temperature, resolved through get() each
		/// time GetData runs in demo mode.
		/// </summary>
		public readonly Injectable<SeBoilerManagerDemo> m_boilerManagerDemo = new Injectable<SeBoilerManagerDemo>();
		private readonly ISePlantDataProxy m_plantDataProxy;

		public SePlantDataProxyDemo(ISePlantDataProxy plantDataProxy)
		{
			// Every non-demo branch calls the wrapped proxy without a null check, so a missing
			// proxy is rejected here.
			Check.That<PreCondition>().WithId("710201001644").IsNotNull(plantDataProxy);

			this.m_plantDataProxy = plantDataProxy;
		}
		public async Task<ProxyResult<SePlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
		{
			if (!this.AppState.get().DemoMode)
			{
				return await this.m_plantDataProxy.GetData(authToken, gatewayId, cancellationToken);
			}
			// A calculator is created for this gateway and used only to turn the probe temperature
			// into a shower count.
			var calculator = this.WheCalculatorFactory.get().Create(gatewayId);
			var plantData = this.Database.get().SePlantData.Get(gatewayId);
			// The wait comes before the result is built, so a cancelled token throws here and no
			// result is returned.
			await Task.Delay(Delay, cancellationToken);
			// ProcessedRequestedTemperature set here from the stored plant data is replaced a few
			// lines below.
			var result = new SePlantDataDTO
							   {
								   Mode = (int)plantData.Mode,
								   On = plantData.On,
								   GatewayId = gatewayId,
								   WaterTemperature = this.Probe.get().Value,
								   AntilegionellaRunning = plantData.AntilegionellaRunning,
								   RequestedTemperature = plantData.RequestedTemperature,
								   BoostRequestedTemperature = plantData.BoostRequestedTemperature,
								   ProcessedRequestedTemperature = plantData.ProcessedRequestedTemperature,
								   AvailableShowers = calculator.ShowersFromTemperature(
									   this.Probe.get().Value),
							   };
			// These two fields come from the boiler manager demo rather than the database, so they
			// follow the simulated boiler's state.
			result.HeatRequest = this.m_boilerManagerDemo.get().HeatRequestFor(gatewayId);
			result.ProcessedRequestedTemperature = this.m_boilerManagerDemo.get()
				.ProcessedRequestedTemperatureFor(gatewayId);

			return new ProxyResult<SePlantDataDTO>(true, 200, result);
		}

		public async Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
		{
			if (!this.AppState.get().DemoMode)
			{
				return await this.m_plantDataProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);
			}
			// turnOn is not used in demo mode, and this method records nothing, so a later GetData
			// still reads the unchanged database value.
			await Task.Delay(Delay, cancellationToken);

			return new ProxyResult<Null>(true, 200, null);
		}

		public async Task<ProxyResult<Null>> SetPlantMode(
			AuthToken authToken,
			string gatewayId,
			eSePlantMode newMode,
			eSePlantMode oldMode,
			CancellationToken cancellationToken)
		{
			if (!this.AppState.get().DemoMode)
			{
				return await this.m_plantDataProxy.SetPlantMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
			}
			await Task.Delay(Delay, cancellationToken);

			return new ProxyResult<Null>(true, 200, null);
		}

		public async Task<ProxyResult<Null>> SetRequestedTemperature(
			AuthToken authToken,
			string gatewayId,
			decimal newTemperature,
			decimal oldTemperature,
			CancellationToken cancellationToken)
		{
			if (!this.AppState.get().DemoMode)
			{
				return await this.m_plantDataProxy.SetRequestedTemperature(
					authToken,
					gatewayId,
					newTemperature,
					oldTemperature,
					cancellationToken);
			}

			await Task.Delay(Delay, cancellationToken);

			return new ProxyResult<Null>(true, 200, null);
		}

		public async Task<ProxyResult<Null>> SetRequestedBoostTemperature(
			AuthToken authToken,
			string gatewayId,
			decimal newTemperature,
			decimal oldTemperature,
			CancellationToken cancellationToken)
		{
			if (!this.AppState.get().DemoMode)
			{
				return await this.m_plantDataProxy.SetRequestedBoostTemperature(
					authToken,
					gatewayId,
					newTemperature,
					oldTemperature,
					cancellationToken);
			}
			await Task.Delay(Delay, cancellationToken);

			return new ProxyResult<Null>(true, 200, null);
		}
		public async Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings(
			AuthToken authToken,
			string gatewayId,
			CancellationToken cancellationToken)
		{
			if (!this.AppState.get().DemoMode)
			{
				return await this.m_plantDataProxy.GetSettings(authToken, gatewayId, cancellationToken);
			}

			await Task.Delay(Delay, cancellationToken);
			// Each stored setting for the gateway is mapped to its DTO id; if two settings map to
			// the same id, ToDictionary throws an ArgumentException.
			var dict = this.Database.get().PlantSettings.Where(gatewayId).ToDictionary(
				x => x.SettingId.Map().To<ePlantSettingIdDTO>(),
				v => v.Value);
			return new ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>(true, 200, dict);
		}

		public async Task<ProxyResult<Null>> SetSettings(
			AuthToken authToken,
			string gatewayId,
			IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict,
			CancellationToken cancellationToken)
		{
			if (!this.AppState.get().DemoMode)
			{
				return await this.m_plantDataProxy.SetSettings(authToken, gatewayId, dict, cancellationToken);
			}
			// The requested changes in dict are not applied in demo mode; only the delay and a
			// success result are produced.
			await Task.Delay(Delay, cancellationToken);

			return new ProxyResult<Null>(true, 200, null);
		}
	}
}
