/*
 * Routes plant-data calls either to a wrapped real proxy or to locally built demo answers,
 * choosing per call from the app's demo-mode flag. In demo mode, GetData builds a PlantDataDTO
 * from the stored plant data for the gateway, a probe reading and the demo boiler manager's
 * heating state. The setter methods only wait and report success. Every demo reply carries status
 * 200 after awaiting the inherited Delay.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using BrineNex.Common.Communications.Models.Velis;

namespace QuanoLin.Mobile.Demo
{
    /// <summary>
    /// Demo version of the <see cref="PlantDataProxy"/>
    /// Manages the <see cref="PlantData"/> against the Cloud API without needing to connect to the Cloud
    /// and without manipulating database
    /// </summary>
    public class PlantDataProxyDemo : ProxyDemoBase, IPlantDataProxy
    {
        /// <summary>
        /// The real proxy used whenever demo mode is off; the constructor rejects null, so every
        /// passthrough call can rely on it.
        /// </summary>
        private readonly IPlantDataProxy m_plantDataProxy;
        /// <summary>
        /// Read through Get in GetData for available showers, heat requests, remaining time and
        /// processed shower requests.
        /// </summary>
        public readonly Injectable<BoilerManagerDemo> BoilerManagerDemo = new Injectable<BoilerManagerDemo>();

        public PlantDataProxyDemo(IPlantDataProxy plantDataProxy)
        {
            Check.That<PreCondition>().WithId("710201001644").IsNotNull(plantDataProxy);
            m_plantDataProxy = plantDataProxy;
        }

        public async Task<ProxyResult<PlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            // The flag is read on every call, so turning demo mode on or off changes the route of
            // the next call without rebuilding this proxy.
            if (AppState.Get.DemoMode == false)
            {
                return await m_plantDataProxy.GetData(authToken, gatewayId, cancellationToken);
            }

            PlantData plantData = Database.Get.PlantData.Get(gatewayId);

            // If the token is cancelled during the wait, Task.Delay throws TaskCanceledException
            // and no result is built.
            await Task.Delay(Delay, cancellationToken);

            // Water temperature comes from the probe and available showers from the boiler
            // manager; the other values are copied from the stored record, with Mode cast to its
            // int value.
            var plantDataDTO = new PlantDataDTO
                {
                    Mode                     = (int)plantData.Mode,
                    EcoActive                = plantData.EcoActive,
                    On                       = plantData.On,
                    RequestedShowers         = plantData.RequestedShowers,
                    GatewayId                = gatewayId,
                    WaterTemperature         = Probe.Get.Value,
                    AvailableShowers         = BoilerManagerDemo.Get.AvailableShowers(),
                    MaxAvailableShowers      = plantData.MaxAvailableShowers,
                    MaxRequestableShowers    = plantData.MaxRequestableShowers
                };

            // State is HEATING with the manager's remaining time when the gateway has a heat
            // request; otherwise it is IDLE with zero remaining time.
            if (BoilerManagerDemo.Get.HeatRequestFor(gatewayId))
            {
                plantDataDTO.State = (int)ePlantState.HEATING;
                plantDataDTO.RemainingTime = BoilerManagerDemo.Get.RemainingTimeFor(gatewayId);
            }
            else
            {
                plantDataDTO.State = (int) ePlantState.IDLE;
                plantDataDTO.RemainingTime = TimeSpan.Zero;
            }

            // Set after the branch, so it is filled in whether the gateway is heating or idle.
            plantDataDTO.ProcessedRequestedShowers = BoilerManagerDemo.Get.ProcessedRequestedShowersFor(gatewayId);

            return new ProxyResult<PlantDataDTO>(true, 200, plantDataDTO);
        }

        public async Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eVelisPlantMode mode, eVelisPlantMode oldMode, CancellationToken cancellationToken)
        {
            if (AppState.Get.DemoMode == false)
            {
                return await m_plantDataProxy.SetPlantMode(authToken, gatewayId, mode, oldMode, cancellationToken);
            }

			// In demo mode, mode and oldMode are not used; only the wait and the success reply
			// happen.
			await Task.Delay(Delay, cancellationToken);

            return new ProxyResult<Null>(true, 200, null);
         }

        public async Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
        {
            if (false == AppState.Get.DemoMode)
            {
                return await m_plantDataProxy.Switch(authToken, gatewayId, turnOn, cancellationToken);
            }

            // turnOn is not used on the demo path.
            await Task.Delay(Delay, cancellationToken);

            return new ProxyResult<Null>(true, 200, null);
        }

        public async Task<ProxyResult<Null>> SwitchEco(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken)
        {
            if (false == AppState.Get.DemoMode)
            {
                return await m_plantDataProxy.SwitchEco(authToken, gatewayId, turnOn, cancellationToken);
            }

            // turnOn is not used here either; eco state is only read back in GetData from the
            // stored record.
            await Task.Delay(Delay, cancellationToken);

            return new ProxyResult<Null>(true, 200, null);
        }

        public async Task<ProxyResult<Null>> SetRequestedShowers(AuthToken authToken, string gatewayId, int newShowers, int oldShowers, CancellationToken cancellationToken)
        {
            if (false == AppState.Get.DemoMode)
            {
                return await m_plantDataProxy.SetRequestedShowers(authToken, gatewayId, newShowers, oldShowers, cancellationToken);
            }

            // newShowers and oldShowers are not used, so this class leaves the stored
            // RequestedShowers value that GetData reports unchanged.
            await Task.Delay(Delay, cancellationToken);

            return new ProxyResult<Null>(true, 200, null);
        }
    }
}
