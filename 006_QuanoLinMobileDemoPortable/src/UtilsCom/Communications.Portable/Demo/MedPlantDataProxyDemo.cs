/*
 * Wraps a real plant-data proxy and, for each call, checks the global demo flag at call time. When
 * demo mode is on, the call waits the inherited Delay and answers locally with a successful result
 * and status 200. When it is off, the call is forwarded unchanged to the wrapped proxy. Demo reads
 * come from the in-memory Database, the Probe value, a per-gateway water-heater calculator and the
 * injected boiler manager demo. Demo writes only wait and report success; nothing here changes the
 * demo data.
 */
using System;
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

namespace QuanoLin.Mobile.Demo
{
    /// <summary>
    /// Implements the same interface as the proxy it wraps, so callers can use either one
    /// interchangeably.
    /// </summary>
    public class MedPlantDataProxyDemo : ProxyDemoBase, IMedPlantDataProxy
    {
        /// <summary>
        /// The real proxy that receives every call made while demo mode is off; the constructor
        /// guarantees it is never null.
        /// </summary>
        private readonly IMedPlantDataProxy m_plantDataProxy;

        /// <summary>
        /// Resolved lazily through Get, and used only by GetData, for the values that the boiler
        /// demo simulates.
        /// </summary>
        public readonly Injectable<MedBoilerManagerDemo> BoilerManagerDemo = new Injectable<MedBoilerManagerDemo>();

        public MedPlantDataProxyDemo(IMedPlantDataProxy plantDataProxy)
        {
            // A null proxy fails this precondition, so the object is never built without a live
            // fallback.
            Check
                .That<PreCondition>()
                .WithId("170711131023")
                .IsNotNull(plantDataProxy);
            m_plantDataProxy = plantDataProxy;
        }

        public async Task<ProxyResult<MedPlantDataDTO>> GetData(AuthToken authToken,
            string gatewayId,
            CancellationToken cancellationToken)
        {
            // The flag is read on every call rather than once, so switching demo mode affects the
            // very next request.
            if (AppState.Get.DemoMode)
            {
                var wheCalc = WheCalculatorFactory.Get.Create(gatewayId);
                var data = Database.Get.MedPlantData.Get(gatewayId);

                // Simulates network latency before the local answer is built. A cancelled token
                // makes the await throw, so no result is returned.
                await Task.Delay(Delay, cancellationToken);

                var ret = new MedPlantDataDTO
                    {
                        Mode = (int) data.Mode,
                        On = data.On,
                        GatewayId = gatewayId,
                        WaterTemperature = Probe.Get.Value,
                        AntilegionellaRunning = data.AntilegionellaRunning,
                        RequestedTemperature = data.RequestedTemperature,
                        ProcessedRequestedTemperature = data.ProcessedRequestedTemperature,
                        EcoActive = data.EcoActive,
                        AvailableShowers = wheCalc.ShowersFromTemperature(Probe.Get.Value),
                        PowerOptionOn = data.PowerOptionOn
                    };

                // These three assignments run after the initializer. The
                // ProcessedRequestedTemperature copied from the database is therefore overwritten
                // by the boiler manager demo's value.
                ret.HeatRequest = BoilerManagerDemo.Get.HeatRequestFor(gatewayId);
                ret.ProcessedRequestedTemperature = BoilerManagerDemo.Get.ProcessedRequestedTemperatureFor(gatewayId);
                ret.RemainingTime = BoilerManagerDemo.Get.RemainingTimeFor(gatewayId);

                // Builds a fabricated success: the flag is true, the status is 200 and the payload
                // is the assembled DTO.
                return new ProxyResult<MedPlantDataDTO>(true, 200, ret);
            }
            else
            {
                // Passes every argument through unchanged and returns the real proxy's result as
                // it is, including its failures.
                return
                    await
                        m_plantDataProxy.GetData(authToken, gatewayId, cancellationToken);
            }
        }

        public async Task<ProxyResult<Null>> Switch(AuthToken authToken,
            string gatewayId,
            bool turnOn,
            CancellationToken cancellationToken)
        {
            if (AppState.Get.DemoMode)
            {
                // The demo branch ignores turnOn and changes no stored state, so a later GetData
                // still shows the database's On value.
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }
            else
            {
                return
                    await
                        m_plantDataProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);
            }
        }

        public async Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken,
            string gatewayId,
            eMedPlantMode newMode,
            eMedPlantMode oldMode,
            CancellationToken cancellationToken)
        {
            if (AppState.Get.DemoMode)
            {
                // Both newMode and oldMode are ignored here; only the delay and the success result
                // are simulated.
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }
            else
            {
                return
                    await
                        m_plantDataProxy.SetPlantMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
            }
        }

        public async Task<ProxyResult<Null>> SwitchEco(AuthToken authToken,
            string gatewayId,
            bool turnOn,
            CancellationToken cancellationToken)
        {
            if (AppState.Get.DemoMode)
            {
                // Eco switching is simulated like the other writes, with a delay followed by an
                // empty success result.
                await Task.Delay(Delay, cancellationToken);

                return new ProxyResult<Null>(true, 200, null);
            }
            else
            {
                return
                    await
                        m_plantDataProxy.SwitchEco(authToken, gatewayId, turnOn, cancellationToken);
            }
        }

        public async Task<ProxyResult<Null>> SetRequestedTemperature(AuthToken authToken,
            string gatewayId,
            decimal newTemperature,
            decimal oldTemperature,
            bool ecoActive,
            CancellationToken cancellationToken)
        {
            if (AppState.Get.DemoMode)
            {
                // None of the temperatures or the eco flag are stored in demo mode.
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }
            else
            {
                return
                    await
                        m_plantDataProxy.SetRequestedTemperature(authToken, gatewayId, newTemperature, oldTemperature,
                            ecoActive, cancellationToken);
            }
        }

        public async Task<ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>> GetSettings(AuthToken authToken,
            string gatewayId,
            eWheTypeDTO wheType,
            CancellationToken cancellationToken)
        {
            if (AppState.Get.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // Settings are looked up by gatewayId only, and wheType plays no part here. Each
                // stored setting id is mapped to its DTO enum as the key, with the stored decimal
                // as the value. ToDictionary throws if two settings map to the same DTO id.
                var ret = Database.Get.PlantSettings.Where(gatewayId)
                    .ToDictionary(x => EnumMapper.Map<ePlantSettingId>(x.SettingId).To<ePlantSettingIdDTO>(false), v => v.Value);
                return new ProxyResult<Dictionary<ePlantSettingIdDTO, decimal>>(true, 200, ret);
            }
            else
            {
                return
                    await
                        m_plantDataProxy.GetSettings(authToken, gatewayId, wheType, cancellationToken);
            }
        }

        public async Task<ProxyResult<Null>> SetSettings(AuthToken authToken,
            string gatewayId,
            IDictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>> dict,
            CancellationToken cancellationToken)
        {
            if (AppState.Get.DemoMode)
            {
                // The change set in dict is not applied in demo mode, so GetSettings keeps
                // returning the stored values.
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }
            else
            {
                return
                    await
                        m_plantDataProxy.SetSettings(authToken, gatewayId, dict, cancellationToken);
            }
        }

        public async Task<ProxyResult<Null>> SwitchPowerOption(AuthToken authToken,
            string gatewayId,
            bool turnOn,
            CancellationToken cancellationToken)
        {
            if (AppState.Get.DemoMode)
            {
                // Simulates the power-option switch with a delay followed by success, and leaves
                // PowerOptionOn in the database unchanged.
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }
            else
            {
                return
                    await
                        m_plantDataProxy.SwitchPowerOption(authToken, gatewayId, turnOn, cancellationToken);
            }
        }
    }
}
