/*
 * Declares plant operations keyed by an auth token and a gateway id. Reads take an
 * ICacheExpirationPolicy to judge cached data. The data reads also receive the requesting queued
 * operation and a first-round-trip flag. Writes change mode, location, name, notification
 * preferences and settings, and reads fetch plant lists, data per plant kind, bus errors, settings
 * and function step items. Every call is cancellable and reports through IResultInfo; writes carry
 * the Null payload.
 */
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using QuanoLin.Mobile.Core.Operations;
using System.Globalization;
using BrineNex.Common.Communications.Models;

namespace QuanoLin.Mobile.Core.Services
{
  public interface IPlantService
  {
    /// <summary>
    /// Also takes an app id alongside the token.
    /// </summary>
    Task<IResultInfo<IList<Plant>>> MyPlants(AuthToken authToken, string appId, CancellationToken cancellationToken);
    /// <summary>
    /// isFirstRoundTrip defaults to false. The Se, Med and Slp variants below share this shape but
    /// return their own data type.
    /// </summary>
    Task<IResultInfo<PlantData>> GetData(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken, AsyncOperationBase requestingOperation, bool isFirstRoundTrip = false);
    Task<IResultInfo<SePlantData>> GetSeData(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken, AsyncOperationBase requestingOperation, bool isFirstRoundTrip = false);
    Task<IResultInfo<MedPlantData>> GetMedData(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken, AsyncOperationBase requestingOperation, bool isFirstRoundTrip = false);
    Task<IResultInfo<SlpPlantData>> GetSlpData(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken, AsyncOperationBase requestingOperation, bool isFirstRoundTrip = false);
    /// <summary>
    /// Receives both the new and the old mode.
    /// </summary>
    Task<IResultInfo<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eVelisPlantMode newMode, eVelisPlantMode oldMode, CancellationToken cancellationToken);
    Task<IResultInfo<Null>> SetSePlantMode(AuthToken authToken, string gatewayId, eSePlantMode newMode, eSePlantMode oldMode, CancellationToken cancellationToken);
    Task<IResultInfo<Null>> SetMedPlantMode(AuthToken authToken, string gatewayId, eMedPlantMode newMode, eMedPlantMode oldMode, CancellationToken cancellationToken);
    /// <summary>
    /// Takes the system culture, so the returned errors may depend on it.
    /// </summary>
    Task<IResultInfo<IList<BusError>>> GetBusErrors(AuthToken authToken, string gatewayId, CultureInfo systemCulture, ICacheExpirationPolicy policy, CancellationToken cancellationToken);
    Task<IResultInfo<Null>> SetLocation(AuthToken authToken, string gatewayId, Location location, CancellationToken cancellationToken);
    Task<IResultInfo<Null>> RenamePlant(AuthToken authToken, string gatewayId, string plantName, CancellationToken cancellationToken);

    Task<IResultInfo<Null>> RemovePlant(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);

    /// <summary>
    /// These three preference setters each send one boolean for one gateway.
    /// </summary>
    Task<IResultInfo<Null>> SetNotifyOnErrorsPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken);
        Task<IResultInfo<Null>> SetNotifyOnReadyShowersPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken);
        Task<IResultInfo<Null>> SetNotifyOnCondensateTankFullPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken);
        Task<IResultInfo<IList<PlantSetting>>> GetSettings(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken);

		Task<IResultInfo<IList<FuncStepItem>>> GetFuncStepItems(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken);

		/// <summary>
		/// A dictionary keyed by setting id, so each setting appears at most once per call. Values
		/// are decimals.
		/// </summary>
		Task<IResultInfo<Null>> SetSettings(AuthToken authToken, string gatewayId, IDictionary<ePlantSettingId, decimal> newValues, CancellationToken cancellationToken);

		Task<IResultInfo<Null>> SetConsumptionsSettings(AuthToken authToken, string gatewayId, ConsumptionsSettingsDTO consumptionsSettings, CancellationToken cancellationToken);

		Task<IResultInfo<Null>> RenamePlantEtc(AuthToken authToken, string gatewayId, RenamePlantEtcDTO renamePlantEtcDTO, CancellationToken cancellationToken);
	}
}
