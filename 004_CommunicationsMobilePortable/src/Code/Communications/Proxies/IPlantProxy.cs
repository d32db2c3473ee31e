/*
 * Declares the plant-level calls a mobile client makes for its gateways. They cover listing
 * plants, renaming, locating and removing them, setting notification preferences, resetting, and
 * reading step items and gateway info. Every call takes an auth token and a cancellation token and
 * returns a task of ProxyResult. Commands that bring back no data use the Null result type instead
 * of a DTO.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;

using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IPlantProxy
    {
        /// <summary>
        /// The only member keyed by an app id instead of a gateway id, returning the plants as a
        /// list of VelisPlantDTO.
        /// </summary>
        Task<ProxyResult<List<VelisPlantDTO>>> AllMy(AuthToken authToken, string appId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> RenamePlant(AuthToken authToken, string gatewayId, string plantName, CancellationToken cancellationToken);
        /// <summary>
        /// Location can be set two ways: from a LocationDTO here, or from Google Maps data through
        /// SetGmapsLocation.
        /// </summary>
        Task<ProxyResult<Null>> SetLocation(AuthToken authToken, string gatewayId, LocationDTO location, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> RemovePlant(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetNotifyOnErrorsPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetNotifyOnReadyShowersPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetNotifyOnCondensateTankFullPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken);
        Task<ProxyResult<List<FuncStepItemDTO>>> GetFuncStepItems(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        /// <summary>
        /// The kind of reset is chosen by the eGwResetTypeDTO value passed in.
        /// </summary>
        Task<ProxyResult<Null>> Reset(AuthToken authToken, string gatewayId, eGwResetTypeDTO type, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> ConsumptionsSettings(AuthToken authToken, string gatewayId, ConsumptionsSettingsDTO consumptionSettings, CancellationToken cancellationToken);
        Task<ProxyResult<GatewayInfoDTO>> GatewayInfo(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetGmapsLocation(AuthToken authToken, string gatewayId, GoogleMapsDataDTO GoogleMapsData, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> RenamePlantEtc(AuthToken authToken, string gatewayId, RenamePlantEtcDTO renamePlantEtc, CancellationToken cancellationToken);
    }
}
