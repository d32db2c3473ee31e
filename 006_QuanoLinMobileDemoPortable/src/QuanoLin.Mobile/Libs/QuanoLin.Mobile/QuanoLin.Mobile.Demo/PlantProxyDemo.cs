/*
 * Wraps a real plant proxy so that, when the app-wide demo mode flag is on, plant operations are
 * answered locally after a simulated delay instead of reaching the backend. Every method reads
 * AppState._.DemoMode on each call, so switching the flag takes effect on the next call without
 * rebuilding this object. In demo mode, reads are built from the in-memory demo Database and
 * mapped into DTOs, while writes just report success with status 200 and change no data. Outside
 * demo mode each call goes unchanged to the wrapped proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Demo.Infrastructure;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using System.Threading;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Demo
{
    #region Using directives
    using System;
    using UtilsLite.Public;

    #endregion

    /// <summary>
    /// Implements IPlantProxy itself, so it can be handed to any code expecting the real proxy and
    /// decide per call whether to forward.
    /// </summary>
    public class PlantProxyDemo : ProxyDemoBase, IPlantProxy
    {
        /// <summary>
        /// The backend proxy used whenever demo mode is off; assigned once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly IPlantProxy m_plantProxy;

        public PlantProxyDemo(IPlantProxy plantProxy)
        {
            // Rejects a null inner proxy up front, so the forwarding branches below never run
            // against a missing proxy.
            Check.That<PreCondition>().WithId("710201001644").IsNotNull(plantProxy);
            m_plantProxy = plantProxy;
        }

        public async Task<ProxyResult<List<VelisPlantDTO>>> AllMy(AuthToken authToken, string appId, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                // The inherited Delay imitates network latency; because the token is passed in, a
                // cancelled token ends the call with a cancellation exception before any plants
                // are read.
                await Task.Delay(Delay, cancellationToken);
                // the product registration user has no plant yet
                var plants = Environment._.IsRegisterProductUser(authToken.UserName) ? new List<VelisPlantDTO>() : Database._.Plants.All().Select(Map).ToList();
                // Always reports success with status 200, even when the list is empty for the
                // registration user, so callers see an account with no plants rather than an
                // error.
                return new ProxyResult<List<VelisPlantDTO>>(true, 200, plants);
            }

            // The appId is only used on this path; the demo branch ignores it.
            return await m_plantProxy.AllMy(authToken, appId, cancellationToken);
        }

        public async Task<ProxyResult<Null>> RenamePlant(AuthToken authToken, string gatewayId, string plantName, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // Nothing is written to the demo Database here, so in demo mode a later AllMy
                // still returns the old plant name.
                return new ProxyResult<Null>(true, 200, null);
            }

            return await m_plantProxy.RenamePlant(authToken, gatewayId, plantName, cancellationToken);
        }

        public async Task<ProxyResult<Null>> SetLocation(AuthToken authToken, string gatewayId, LocationDTO location, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }

            return await m_plantProxy.SetLocation(authToken, gatewayId, location, cancellationToken);
        }

        public async Task<ProxyResult<Null>> RemovePlant(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // The demo plant is not deleted; AllMy keeps listing it after a removal in demo
                // mode.
                return new ProxyResult<Null>(true, 200, null);
            }

            return await m_plantProxy.RemovePlant(authToken, gatewayId, cancellationToken);
        }

        public async Task<ProxyResult<Null>> SetNotifyOnErrorsPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // Like the other notification setters, this only acknowledges the call; the demo
                // plant's NotifyOnErrors flag stays as stored.
                return new ProxyResult<Null>(true, 200, null);
            }

            return await m_plantProxy.SetNotifyOnErrorsPreference(authToken, gatewayId, notify, cancellationToken);
        }

        public async Task<ProxyResult<Null>> SetNotifyOnReadyShowersPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }

            return await m_plantProxy.SetNotifyOnReadyShowersPreference(authToken, gatewayId, notify, cancellationToken);
        }

        public async Task<ProxyResult<Null>> SetNotifyOnCondensateTankFullPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }

            return await m_plantProxy.SetNotifyOnCondensateTankFullPreference(authToken, gatewayId, notify, cancellationToken);
        }

        public async Task<ProxyResult<List<FuncStepItemDTO>>> GetFuncStepItems(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // Items are picked by passing the gateway id to the collection's Where, and each
                // is copied into a new FuncStepItemDTO, so callers never hold the demo entities
                // themselves.
                var items = Database._.FuncStepItems.Where(gatewayId).Select(x => DemoObjMapper._.Map(x, new FuncStepItemDTO())).ToList();
                return new ProxyResult<List<FuncStepItemDTO>>(true, 200, items);
            }

            return await m_plantProxy.GetFuncStepItems(authToken, gatewayId, cancellationToken);
        }

        /// <summary>
        /// Builds the DTO for one stored demo plant; link type, system type and weather provider
        /// are fixed to Wifi, Velis and NoProvider whatever the plant holds, while the enums it
        /// does store are converted by EnumMapper.
        /// </summary>
        private VelisPlantDTO Map(Plant x)
        {
            return new VelisPlantDTO()
            {
                GatewayId = x.GatewayId,
                GatewaySerial = x.GatewaySerial,
                IsHpSystem = x.IsHpSystem,
                WheType = EnumMapper.Map<eWheType>(x.WheType).To<eWheTypeDTO>(),
                LinkType = eGwLinkTypeDTO.Wifi,
                Location = DemoObjMapper._.Map(x.Location, new LocationDTO()),
                Name = x.Name,
                NotifyOnErrors = x.NotifyOnErrors,
                NotifyOnReadyShowers = x.NotifyOnReadyShowers,
                NotifyOnCondensateTankFull = x.NotifyOnCondensateTankFull,
                SystemType = eGwSystemTypeDTO.Velis,
                UtcOffset = x.UtcOffset,
                WeatherProvider = eWeatherProviderDTO.NoProvider,
                ConsumptionsSettings = new ConsumptionsSettingsDTO() {Currency = EnumMapper.Map(x.Currency).To<eCurrencyDTO>(false), ElectricityCost = x.ElectricityCost, },
                WheModelType = x.WheModelType
            };
        }

        public async Task<ProxyResult<Null>> Reset(AuthToken authToken, string gatewayId, eGwResetTypeDTO type, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // Unlike the other demo writes, this one returns Null.Instance as the payload
                // instead of null, so callers that read the result data here get an object.
                return new ProxyResult<Null>(true, 200, Null.Instance);
            }

            return await m_plantProxy.Reset(authToken, gatewayId, type, cancellationToken);
        }

        public async Task<ProxyResult<Null>> ConsumptionsSettings(AuthToken authToken, string gatewayId, ConsumptionsSettingsDTO consumptionSettings, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // The submitted currency and electricity cost are not stored, so Map keeps
                // returning the plant's original consumption settings.
                return new ProxyResult<Null>(true, 200, null);
            }

            return await m_plantProxy.ConsumptionsSettings(authToken, gatewayId, consumptionSettings, cancellationToken);
        }

        public async Task<ProxyResult<GatewayInfoDTO>> GatewayInfo(AuthToken authToken, string gatewayId,
            CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // The demo gateway is always reported online; every other GatewayInfoDTO field
                // keeps its default value.
                return new ProxyResult<GatewayInfoDTO>(true, 200, new GatewayInfoDTO() {IsOnline = true});
            }

            return await m_plantProxy.GatewayInfo(authToken, gatewayId, cancellationToken);
        }

        public async Task<ProxyResult<Null>> SetGmapsLocation(AuthToken authToken, string gatewayId, GoogleMapsDataDTO GoogleMapsData, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // The Google Maps data is discarded, and the plant's Location in later demo reads
                // is unchanged.
                return new ProxyResult<Null>(true, 200, null);
            }

            return await m_plantProxy.SetGmapsLocation(authToken, gatewayId, GoogleMapsData, cancellationToken);
        }

        public async Task<ProxyResult<Null>> RenamePlantEtc(AuthToken authToken, string gatewayId, RenamePlantEtcDTO renamePlantEtc, CancellationToken cancellationToken)
        {
            if (AppState._.DemoMode)
            {
                await Task.Delay(Delay, cancellationToken);
                // Acknowledges the combined rename request without applying any of its fields to
                // the demo data.
                return new ProxyResult<Null>(true, 200, null);
            }

            // Forwards all four arguments unchanged to the real proxy.
            return await m_plantProxy.RenamePlantEtc( authToken,  gatewayId,  renamePlantEtc,  cancellationToken);
        }
    }
}
