/*
 * Wraps a real ISlpPlantDataProxy and decides on each call whether to forward to it or to answer
 * locally, based on AppState.Value.DemoMode. In demo mode, reads are built from the local Database
 * and the Probe value, while writes change nothing and just report success with status 200. Every
 * demo branch awaits Delay with the caller's token first, so cancelling during that wait throws
 * instead of returning a result. Because the flag is read on every call, toggling demo mode
 * affects the next request without rebuilding this object.
 */
namespace QuanoLin.Mobile.Demo
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using QuanoLin.Mobile.Communications;
	using QuanoLin.Mobile.Communications.Proxies;
	using QuanoLin.Mobile.Entities;
	using BrineNex.Common.Communications.Models;
	using BrineNex.Common.Communications.Models.Velis;
	using System.Threading.Tasks;
	using UtilsLite;
	using UtilsLite.Diagnostics;
	using System.Threading;
	using UtilsLite.Extensions;

	public class SlpPlantDataProxyDemo : ProxyDemoBase, ISlpPlantDataProxy
	{
		/// <summary>
		/// The live proxy that receives every call made while demo mode is off; the constructor
		/// guarantees it is not null.
		/// </summary>
		private readonly ISlpPlantDataProxy m_plantDataProxy;

		public SlpPlantDataProxyDemo(ISlpPlantDataProxy plantDataProxy)
		{
			// Rejects a null proxy at construction, so the forwarding branches below need no null
			// check of their own.
			Check.That<PreCondition>().WithId("181022094010").IsNotNull(plantDataProxy);
			m_plantDataProxy = plantDataProxy;
		}

		public async Task<ProxyResult<SlpPlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.GetData(authToken, gatewayId, cancellationToken);
			}
			else
			{
				// The stored plant is fetched before the delay, so its values reflect the database
				// at call time, not after the wait.
				SlpPlantData plant = Database.Value.SlpPlantData.Get(gatewayId);
				await Task.Delay(Delay, cancellationToken);

				// Most fields are copied from the stored plant and enums are translated
				// entity-to-DTO; WaterTemperature instead comes from the shared Probe, and
				// GatewayId echoes the argument.
				SlpPlantDataDTO slpPlantDataDTO = new SlpPlantDataDTO()
				{
					PlantMode = EnumMapper.Map<eSlpPlantMode>(plant.PlantMode).To<eSlpPlantModeDTO>(),
					On = plant.On,
					GatewayId = gatewayId,
					WaterTemperature = Probe.Value.Value,
					ComfortTemperature = plant.ComfortTemperature,
					ReducedTemperature = plant.ReducedTemperature,
					ProcessedRequestedTemperature = plant.ProcessedRequestedTemperature,
					OperativeMode = EnumMapper.Map<eSlpOperativeMode>(plant.OperativeMode).To<eSlpOperativeModeDTO>(),
					BoostOn = plant.BoostOn,
					HolidayUntil = plant.HolidayUntil,
					HpState = EnumMapper.Map<eSlpHpState>(plant.HpState).To<eSlpHpStateDTO>()
				};

				// Reports success with status 200, the same shape a live call returns.
				return new ProxyResult<SlpPlantDataDTO>(true, 200, slpPlantDataDTO);
			}
		}


		/// <summary>
		/// In demo mode turnOn is ignored and nothing is stored, so a later GetData still returns
		/// the plant's stored On value.
		/// </summary>
		public async Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);
			}
			else
			{
				await Task.Delay(Delay, cancellationToken);
				return new ProxyResult<Null>(true, 200, null);
			}
		}

		/// <summary>
		/// Neither newMode nor oldMode is used in demo mode; the stored PlantMode stays as it was.
		/// </summary>
		public async Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eSlpPlantMode newMode, eSlpPlantMode oldMode, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.SetPlantMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
			}
			else
			{
				await Task.Delay(Delay, cancellationToken);
				return new ProxyResult<Null>(true, 200, null);
			}
		}

		/// <summary>
		/// Demo mode discards the requested comfort and reduced temperatures and only simulates the
		/// round trip.
		/// </summary>
		public async Task<ProxyResult<Null>> SetTemperatures(AuthToken authToken, string gatewayId, ChangeValueDTO<ComfortAndReducedTempDTO> data, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.SetTemperatures(authToken, gatewayId, data, cancellationToken);
			}
			else
			{
				await Task.Delay(Delay, cancellationToken);
				return new ProxyResult<Null>(true, 200, null);
			}
		}

		/// <summary>
		/// Demo mode leaves the stored BoostOn untouched, so GetData does not show the boost as on.
		/// </summary>
		public async Task<ProxyResult<Null>> TurnBoostOn(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.TurnBoostOn(authToken, gatewayId, cancellationToken);
			}
			else
			{
				await Task.Delay(Delay, cancellationToken);
				return new ProxyResult<Null>(true, 200, null);
			}
		}

		public async Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.GetSettings(authToken, gatewayId, cancellationToken);
			}
			else
			{
				await Task.Delay(Delay, cancellationToken);
				// Builds one entry per stored setting for this gateway, with the key translated to
				// its DTO enum; no settings gives an empty dictionary, and two settings mapping to
				// the same key make ToDictionary throw.
				Dictionary<ePlantSettingIdDTO, decimal> d = (from x in Database.Value.PlantSettings.Where(gatewayId) select x).ToDictionary(x => EnumMapper.Map<ePlantSettingId>(x.SettingId).To<ePlantSettingIdDTO>(), v => v.Value);
				return new ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>(true, 200, d);
			}
		}

		/// <summary>
		/// Changes in dict are not written to PlantSettings, so GetSettings keeps returning the
		/// stored values.
		/// </summary>
		public async Task<ProxyResult<Null>> SetSettings(AuthToken authToken, string gatewayId, IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.SetSettings(authToken, gatewayId, dict, cancellationToken);
			}
			else
			{
				await Task.Delay(Delay, cancellationToken);
				return new ProxyResult<Null>(true, 200, null);
			}
		}

		public async Task<ProxyResult<Null>> SetOperativeMode(AuthToken authToken, string gatewayId, eSlpOperativeMode newMode, eSlpOperativeMode oldMode, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.SetOperativeMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
			}
			else
			{
				await Task.Delay(Delay, cancellationToken);
				return new ProxyResult<Null>(true, 200, null);
			}
		}

		/// <summary>
		/// A null newValue is passed through unchanged to the live proxy; demo mode ignores both
		/// values.
		/// </summary>
		public async Task<ProxyResult<Null>> SetHoliday(AuthToken authToken, string gatewayId, DateTime? newValue, DateTime? oldValue, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.SetHoliday(authToken, gatewayId, newValue, oldValue, cancellationToken);
			}
			else
			{
				await Task.Delay(Delay, cancellationToken);
				return new ProxyResult<Null>(true, 200, null);
			}
		}

		/// <summary>
		/// Mirrors TurnBoostOn: forwarded when live, a delayed success otherwise.
		/// </summary>
		public async Task<ProxyResult<Null>> TurnBoostOff(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
		{
			if (!AppState.Value.DemoMode)
			{
				return await m_plantDataProxy.TurnBoostOff(authToken, gatewayId, cancellationToken);
			}
			else
			{
				await Task.Delay(Delay, cancellationToken);
				return new ProxyResult<Null>(true, 200, null);
			}
		}
	}
}
