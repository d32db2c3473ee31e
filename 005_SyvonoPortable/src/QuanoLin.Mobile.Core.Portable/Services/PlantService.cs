/*
 * Keeps a local database of the user's heating plants and their settings, step items, live data
 * and bus errors in step with the remote plant services. Read methods first ask the supplied cache
 * policy whether the stored rows are still fresh and only go to a proxy when they are not. Fresh
 * server rows then replace the stored ones inside a database transaction. Write methods call the
 * matching proxy first and change the stored copy only after that call succeeds, so a failed
 * request leaves the local data untouched. The plant's WheType, stored by MyPlants, decides which
 * data proxy handles settings for a gateway, so MyPlants must have run before those calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.CustomCommEnums;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Cryptography;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Portable.Extensions;

namespace QuanoLin.Mobile.Core.Services
{
 public class PlantService : DiagnosableObject, IPlantService
 {
  /// <summary>
  /// Downloads all plants of the signed-in user and replaces the whole local plant table with them.
  /// The network call happens before any transaction is opened, so a failed download returns its
  /// mapped failure reason and leaves the table as it was.
  /// </summary>
  public async Task<IResultInfo<IList<Plant>>> MyPlants(AuthToken authToken, string appId, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("710201001559").IsNotNull(authToken).WithId("710201001600").IsTrue(authToken.Authenticated);

   ProxyResult<List<VelisPlantDTO>> proxyRes;

   using (PerfEvents.AddScope(idPerfScope: "PlantProxy.AllMy"))
   {
    proxyRes = await PlantProxy.GetResult().AllMy(authToken, appId, cancellationToken);

    if (!proxyRes.Success)
     return ResultInfo.Failure<IList<Plant>>(proxyRes.StatusCode.ToFailureReason());
   }

   // The clear and the inserts below are committed together, and only when Commit is reached.
   using (PerfEvents.AddScope(idPerfScope: "MyPlants.Database.Transaction"))
   {
    using (var transaction = Database.GetResult().BeginTransaction())
    {
     // Save retrieved rows to database
     var plants = proxyRes.Result.Select(p => CoreObjMapper.GetResult().Map(p, new Plant())).Where(p => AppSettings.GetResult().SupportedWheTypes.Contains(p.WheType)).ToArray();

     // Clears every stored plant, not only the ones being refreshed, so any gateway missing from
     // the server reply stops being known locally.
     using (PerfEvents.AddScope(idPerfScope: "Plants.RemoveAll"))
       Database.GetResult().Plants.RemoveAll();

     // The user name is encrypted once and the same ciphertext is stamped on each plant as its
     // owner.
     var owner = CryptoProviderHelper.EncryptText(CryptoProvider.GetResult(), authToken.UserName);

     using (PerfEvents.AddScope(idPerfScope: "Plants.AddOrUpdate"))
      foreach (var p in plants)
      {
       p.Owner = owner;
       Database.GetResult().Plants.AddOrUpdate(p);
      }

     transaction.Commit();
     
     return ResultInfo.Success(plants);
    }
   }
  }

  /// <summary>
  /// Returns the numeric settings of one gateway, from cache while the policy allows it and
  /// otherwise from the data proxy that matches the plant's WheType.
  /// </summary>
  public async Task<IResultInfo<IList<PlantSetting>>> GetSettings(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("170616162204").IsNotNull(authToken).WithId("170616162207").IsTrue(authToken.Authenticated).WithId("170616162229").IsNotNull(policy);

   var entries = Database.GetResult().PlantSettings.Where(gatewayId);
   if (!policy.IsExpired(entries))
    return ResultInfo.Success(entries);

   // Relies on the plant row stored by MyPlants, because its WheType picks the proxy below.
   var p = Database.GetResult().Plants.Get(gatewayId);
   // The DTO form of the type is only passed on by the branch for the shared proxy that serves
   // three plant types.
   var wheType = EnumMapper.Map(p.WheType).To<eWheTypeDTO>();

   Dictionary<ePlantSettingIdDTO, decimal> settings;

   // Gas, the three types served by the shared proxy, and Slp each have their own proxy. Any other
   // WheType throws ArgumentOutOfRangeException rather than returning a failure result.
   switch (p.WheType)
   {
    case eWheType.Gas:
     var seSettings = await SePlantDataProxy.GetResult().GetSettings(authToken, gatewayId, cancellationToken);

     if (!seSettings.Success)
      return ResultInfo.Failure<IList<PlantSetting>>(seSettings.StatusCode.ToFailureReason());

     settings = seSettings.Result;
     
     break;

    case eWheType.GasMed:
    case eWheType.HeatPump:
    case eWheType.HighPerformanceHeatPump:
     var medSettings = await MedPlantDataProxy.GetResult().GetSettings(authToken, gatewayId, wheType, cancellationToken);

     if (!medSettings.Success)
      return ResultInfo.Failure<IList<PlantSetting>>(medSettings.StatusCode.ToFailureReason());

     settings = medSettings.Result;

     break;

    case eWheType.Slp:
     var slpSettings = await SlpPlantDataProxy.GetResult().GetSettings(authToken, gatewayId, cancellationToken);

     if (!slpSettings.Success)
      return ResultInfo.Failure<IList<PlantSetting>>(slpSettings.StatusCode.ToFailureReason());

     settings = slpSettings.Result;

     break;

    default:
     throw new ArgumentOutOfRangeException();
   }

   // All stored settings for the gateway are removed and the new set is inserted in one
   // transaction, so a setting the server no longer reports is not kept.
   using (var transaction = Database.GetResult().BeginTransaction())
   {
    // Save retrieved settings to database
    var plantSettings = settings.Select(x => new PlantSetting { GatewayId = gatewayId, Value = x.Value, SettingId = EnumMapper.Map(x.Key).To<ePlantSettingId>() }).ToArray();

    Database.GetResult().PlantSettings.RemoveWhere(gatewayId);

    plantSettings.Each(x => Database.GetResult().PlantSettings.AddOrUpdate(x));

    transaction.Commit();

    return ResultInfo.Success(plantSettings);
   }
  }

  /// <summary>
  /// Returns the step items of one gateway with the same pattern: cached rows while the policy
  /// accepts them, otherwise a fresh list from the plant proxy that replaces the stored rows.
  /// </summary>
  public async Task<IResultInfo<IList<FuncStepItem>>> GetFuncStepItems(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("710201001601").IsNotNull(authToken).WithId("710201001602").IsTrue(authToken.Authenticated).WithId("710201001603").IsNotNullOrEmpty(gatewayId)
    .WithId("170608131819").IsNotNull(policy);

   var entries = Database.GetResult().FuncStepItems.Where(gatewayId);
   if (!policy.IsExpired(entries))
    return ResultInfo.Success(entries);

   var proxyRes = await PlantProxy.GetResult().GetFuncStepItems(authToken, gatewayId, cancellationToken);

   if (!proxyRes.Success)
    return ResultInfo.Failure<IList<FuncStepItem>>(proxyRes.StatusCode.ToFailureReason());

   using (var transaction = Database.GetResult().BeginTransaction())
   {
    // Save retrieved items to database
    var funcStepItems = proxyRes.Result.Select(x => CoreObjMapper.GetResult().Map(x, new FuncStepItem { GatewayId = gatewayId })).ToArray();

    Database.GetResult().FuncStepItems.RemoveWhere(gatewayId);

    funcStepItems.Each(x => Database.GetResult().FuncStepItems.AddOrUpdate(x));

    transaction.Commit();

    return ResultInfo.Success(funcStepItems);
   }
  }

  /// <summary>
  /// Sends only the settings whose values differ from the cached ones, then writes the requested
  /// values to the local store.
  /// </summary>
  public async Task<IResultInfo<Null>> SetSettings(AuthToken authToken, string gatewayId, IDictionary<ePlantSettingId, decimal> newValues, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("170621135607").IsNotNull(authToken).WithId("170621135604").IsTrue(authToken.Authenticated).WithId("170621135601").IsNotNullOrEmpty(gatewayId)
    .WithId("170621135552").IsNotNull(newValues);

   // Every key in newValues must already have a cached row for this gateway, since the indexer
   // below throws KeyNotFoundException otherwise. A repeated SettingId among the cached rows makes
   // ToDictionary throw ArgumentException.
   var oldValues = Database.GetResult().PlantSettings.Where(gatewayId).ToDictionary(k => k.SettingId, v => v.Value);

   var setChanges = new Dictionary<ePlantSettingIdDTO, ChangeValueDTO<decimal>>();

   // Example: cached {A: 20, B: 5} and requested {A: 20, B: 7} give one change for B with OldValue
   // 5 and NewValue 7, so only B is sent to the server.
   foreach (var x in newValues)
   {
    var oldV = oldValues[x.Key];
    var newV = x.Value;

    if (oldV != newV)
     setChanges.Add(EnumMapper.Map(x.Key).To<ePlantSettingIdDTO>(), new ChangeValueDTO<decimal> { NewValue = newV, OldValue = oldV });
   }

   // When nothing differs, no request is made and success is returned right away.
   if (setChanges.IsEmpty())
    return ResultInfo.Success();

   // The proxy is picked by stored plant type as in GetSettings. On failure these branches return
   // a plain failure with no reason, unlike most methods here.
   switch (Database.GetResult().Plants.Get(gatewayId).WheType)
   {
    case eWheType.Gas:
    {
     var proxyRes = await SePlantDataProxy.GetResult().SetSettings(authToken, gatewayId, setChanges, cancellationToken);

     if (!proxyRes.Success)
      return ResultInfo.Failure();

     break;
    }

    case eWheType.GasMed:
    case eWheType.HeatPump:
    case eWheType.HighPerformanceHeatPump:
    {
     var proxyRes = await MedPlantDataProxy.GetResult().SetSettings(authToken, gatewayId, setChanges, cancellationToken);

     if (!proxyRes.Success)
      return ResultInfo.Failure();

     break;
    }

    case eWheType.Slp:
    {
     var proxyRes = await SlpPlantDataProxy.GetResult().SetSettings(authToken, gatewayId, setChanges, cancellationToken);

     if (!proxyRes.Success)
      return ResultInfo.Failure();

     break;
    }

    default:
     throw new ArgumentOutOfRangeException();
   }

   // Save new settings to database
   newValues.Select(x => new PlantSetting { GatewayId = gatewayId, SettingId = x.Key, Value = x.Value}).Each(x => Database.GetResult().PlantSettings.AddOrUpdate(x));
   
   return ResultInfo.Success();
  }

  /// <summary>
  /// Returns the generic live data of a gateway, from cache or from the data proxy. GetSeData,
  /// GetMedData and GetSlpData follow the same steps, each with its own proxy and table.
  /// </summary>
  public async Task<IResultInfo<PlantData>> GetData(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken, AsyncOperationBase requestingOperation, bool isFirstRoundTrip = false)
  {
   Check.That<PreCondition>().WithId("710201001601").IsNotNull(authToken).WithId("710201001602").IsTrue(authToken.Authenticated).WithId("710201001603").IsNotNullOrEmpty(gatewayId)
    .WithId("170608131819").IsNotNull(policy);

   // TryGet is used because there may be no cached row yet, and that value is handed straight to
   // the policy.
   var entries = Database.GetResult().PlantData.TryGet(gatewayId);
   if (!policy.IsExpired(entries))
    return ResultInfo.Success(entries);

   // The using block bounds the span logged under this method's name and gateway id.
   using (var logger = CodePerformanceLogger.Create("PlantService.GetData {0}".FormatMe(gatewayId)))
   {
    var proxyRes = await PlantDataProxy.GetResult().GetData(authToken, gatewayId, cancellationToken);

    if (!proxyRes.Success)
    {
     // Only on the first round trip is a failed fetch followed by a gateway status check. A
     // gateway reported offline sets ServerConnectedNoDevice, and any other answer, a failed
     // status call included, sets ServerDisconnected.
     if (isFirstRoundTrip)
     {
      var gatewayOffline = await _IsGatewayOffline(authToken, gatewayId, cancellationToken);
      Database.GetResult().Plants.TryUpdate(gatewayId, plant => plant.CommunicationState = gatewayOffline ? eGwCommunicationState.ServerConnectedNoDevice : eGwCommunicationState.ServerDisconnected);
     }

     return ResultInfo.Failure<PlantData>(proxyRes.StatusCode.ToFailureReason());
    }

    PlantData data = null;

    // A null server result counts as success: the cached row is removed and null is returned.
    if (proxyRes.Result != null)
    {
     data = CoreObjMapper.GetResult().Map(proxyRes.Result, new PlantData());

     // When the requesting operation has asked to cancel, the database is left alone, but the
     // mapped data is still returned to the caller.
     if (requestingOperation.CancelNotRequested())
      Database.GetResult().PlantData.AddOrUpdate(data);
    }
    else if (requestingOperation.CancelNotRequested())
      Database.GetResult().PlantData.Remove(gatewayId);

    return ResultInfo.Success(data);
   }
  }

  /// <summary>
  /// Same cache-then-fetch flow as GetData, using the proxy and table for Gas plants.
  /// </summary>
  public async Task<IResultInfo<SePlantData>> GetSeData(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken, AsyncOperationBase requestingOperation, bool isFirstRoundTrip = false)
  {
   Check.That<PreCondition>().WithId("710201001601").IsNotNull(authToken).WithId("710201001602").IsTrue(authToken.Authenticated).WithId("710201001603").IsNotNullOrEmpty(gatewayId)
    .WithId("170608131819").IsNotNull(policy);

   var entries = Database.GetResult().SePlantData.TryGet(gatewayId);
   if (!policy.IsExpired(entries))
    return ResultInfo.Success(entries);

   using (var logger = CodePerformanceLogger.Create("PlantService.GetSeData {0}".FormatMe(gatewayId)))
   {
    var proxyRes = await SePlantDataProxy.GetResult().GetData(authToken, gatewayId, cancellationToken);

    if (!proxyRes.Success)
    {
     // Records the plant's communication state from the gateway status check, exactly as in
     // GetData.
     if (isFirstRoundTrip)
     {
      var gatewayOffline = await _IsGatewayOffline(authToken, gatewayId, cancellationToken);
      Database.GetResult().Plants.TryUpdate(gatewayId, plant => plant.CommunicationState = gatewayOffline ? eGwCommunicationState.ServerConnectedNoDevice : eGwCommunicationState.ServerDisconnected);
     }

     return ResultInfo.Failure<SePlantData>(proxyRes.StatusCode.ToFailureReason());
    }

    SePlantData data = null;

    // A null result removes the cached row, and a cancelled operation skips the database write as
    // in GetData.
    if (proxyRes.Result != null)
    {
     data = CoreObjMapper.GetResult().Map(proxyRes.Result, new SePlantData());

     if (requestingOperation.CancelNotRequested())
      Database.GetResult().SePlantData.AddOrUpdate(data);
    }
    else if (requestingOperation.CancelNotRequested())
     Database.GetResult().SePlantData.Remove(gatewayId);

    return ResultInfo.Success(data);
   }
  }

  /// <summary>
  /// Same cache-then-fetch flow as GetData, using the proxy shared by the GasMed and heat pump
  /// types.
  /// </summary>
  public async Task<IResultInfo<MedPlantData>> GetMedData(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken, AsyncOperationBase requestingOperation, bool isFirstRoundTrip = false)
  {
   Check.That<PreCondition>().WithId("710201001601").IsNotNull(authToken).WithId("710201001602").IsTrue(authToken.Authenticated).WithId("710201001603").IsNotNullOrEmpty(gatewayId)
    .WithId("170608131819").IsNotNull(policy);

   var entries = Database.GetResult().MedPlantData.TryGet(gatewayId);
   if (!policy.IsExpired(entries))
    return ResultInfo.Success(entries);

   using (var logger = CodePerformanceLogger.Create("PlantService.GetMedData {0}".FormatMe(gatewayId)))
   {
    var proxyRes = await MedPlantDataProxy.GetResult().GetData(authToken, gatewayId, cancellationToken);

    if (!proxyRes.Success)
    {
     // Records the plant's communication state from the gateway status check, exactly as in
     // GetData.
     if (isFirstRoundTrip)
     {
      var gatewayOffline = await _IsGatewayOffline(authToken, gatewayId, cancellationToken);
      Database.GetResult().Plants.TryUpdate(gatewayId, plant => plant.CommunicationState = gatewayOffline ? eGwCommunicationState.ServerConnectedNoDevice : eGwCommunicationState.ServerDisconnected);
     }

     return ResultInfo.Failure<MedPlantData>(proxyRes.StatusCode.ToFailureReason());
    }

    MedPlantData data = null;

    // A null result removes the cached row, and a cancelled operation skips the database write as
    // in GetData.
    if (proxyRes.Result != null)
    {
     data = CoreObjMapper.GetResult().Map(proxyRes.Result, new MedPlantData());

     if (requestingOperation.CancelNotRequested())
      Database.GetResult().MedPlantData.AddOrUpdate(data);
    }
    else if (requestingOperation.CancelNotRequested())
     Database.GetResult().MedPlantData.Remove(gatewayId);

    return ResultInfo.Success(data);
   }
  }

  /// <summary>
  /// Same cache-then-fetch flow as GetData, using the Slp proxy and table.
  /// </summary>
  public async Task<IResultInfo<SlpPlantData>> GetSlpData(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken, AsyncOperationBase requestingOperation, bool isFirstRoundTrip = false)
  {
   Check.That<PreCondition>().WithId("181015160132").IsNotNull(authToken).WithId("181015160138").IsTrue(authToken.Authenticated).WithId("181015160144").IsNotNullOrEmpty(gatewayId)
    .WithId("181015160150").IsNotNull(policy);

   var entries = Database.GetResult().SlpPlantData.TryGet(gatewayId);
   if (!policy.IsExpired(entries))
    return ResultInfo.Success(entries);

   using (var logger = CodePerformanceLogger.Create("PlantService.GetSlpData {0}".FormatMe(gatewayId)))
   {
    var proxyRes = await SlpPlantDataProxy.GetResult().GetData(authToken, gatewayId, cancellationToken);

    if (!proxyRes.Success)
    {
     // Records the plant's communication state from the gateway status check, exactly as in
     // GetData.
     if (isFirstRoundTrip)
     {
      var gatewayOffline = await _IsGatewayOffline(authToken, gatewayId, cancellationToken);
      Database.GetResult().Plants.TryUpdate(gatewayId, plant => plant.CommunicationState = gatewayOffline ? eGwCommunicationState.ServerConnectedNoDevice : eGwCommunicationState.ServerDisconnected);
     }

     return ResultInfo.Failure<SlpPlantData>(proxyRes.StatusCode.ToFailureReason());
    }

    SlpPlantData data = null;

    // A null result removes the cached row, and a cancelled operation skips the database write as
    // in GetData.
    if (proxyRes.Result != null)
    {
     data = CoreObjMapper.GetResult().Map(proxyRes.Result, new SlpPlantData());

     if (requestingOperation.CancelNotRequested())
      Database.GetResult().SlpPlantData.AddOrUpdate(data);
    }
    else if (requestingOperation.CancelNotRequested())
     Database.GetResult().SlpPlantData.Remove(gatewayId);

    return ResultInfo.Success(data);
   }
  }

  /// <summary>
  /// Sends the mode change, passing both the new mode and the mode the caller believes is current,
  /// and patches the cached data only after the server accepts it.
  /// </summary>
  public async Task<IResultInfo<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eVelisPlantMode newMode, eVelisPlantMode oldMode, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("170621111329").IsNotNull(authToken).WithId("170621111332").IsTrue(authToken.Authenticated).WithId("170621111335").IsNotNullOrEmpty(gatewayId)
    .WithId("170621111338").IsTrue(newMode.IsValid()).WithId("170621111411").IsTrue(oldMode.IsValid());

   var proxyResult = await PlantDataProxy.GetResult().SetPlantMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
   if (!proxyResult.Success)
    return ResultInfo.Failure(proxyResult.StatusCode.ToFailureReason());

   // Get assumes a cached data row exists, so GetData must have stored one for this gateway
   // before.
   var plantData = Database.GetResult().PlantData.Get(gatewayId);
   plantData.Mode = newMode;
   Database.GetResult().PlantData.AddOrUpdate(plantData);
   return ResultInfo.Success();
  }

  /// <summary>
  /// Same flow as SetPlantMode, for Gas plants. The cached row must come from an earlier GetSeData.
  /// </summary>
  public async Task<IResultInfo<Null>> SetSePlantMode(AuthToken authToken, string gatewayId, eSePlantMode newMode, eSePlantMode oldMode, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("170621111235").IsNotNull(authToken).WithId("170621111238").IsTrue(authToken.Authenticated).WithId("170621111242").IsNotNullOrEmpty(gatewayId)
    .WithId("170621111246").IsTrue(newMode.IsValid()).WithId("170621111314").IsTrue(oldMode.IsValid());

   var proxyResult = await SePlantDataProxy.GetResult().SetPlantMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
   if (!proxyResult.Success)
    return ResultInfo.Failure(proxyResult.StatusCode.ToFailureReason());

   var plantData = Database.GetResult().SePlantData.Get(gatewayId);
   plantData.Mode = newMode;
   Database.GetResult().SePlantData.AddOrUpdate(plantData);
   return ResultInfo.Success();
  }

  /// <summary>
  /// Same flow as SetPlantMode, for Slp plants. Here the cached field is named PlantMode, and the
  /// cached row must come from an earlier GetSlpData.
  /// </summary>
  public async Task<IResultInfo<Null>> SetSlpPlantMode(AuthToken authToken, string gatewayId, eSlpPlantMode newMode, eSlpPlantMode oldMode, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("181015155935").IsNotNull(authToken).WithId("181015155939").IsTrue(authToken.Authenticated).WithId("181015155945").IsNotNullOrEmpty(gatewayId)
    .WithId("181015155951").IsTrue(newMode.IsValid()).WithId("181015155956").IsTrue(oldMode.IsValid());

   var proxyResult = await SlpPlantDataProxy.GetResult().SetPlantMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
   if (!proxyResult.Success)
    return ResultInfo.Failure(proxyResult.StatusCode.ToFailureReason());

   var plantData = Database.GetResult().SlpPlantData.Get(gatewayId);
   plantData.PlantMode = newMode;
   Database.GetResult().SlpPlantData.AddOrUpdate(plantData);
   return ResultInfo.Success();
  }

  /// <summary>
  /// Same flow as SetPlantMode, for the GasMed and heat pump types. The cached row must come from
  /// an earlier GetMedData.
  /// </summary>
  public async Task<IResultInfo<Null>> SetMedPlantMode(AuthToken authToken, string gatewayId, eMedPlantMode newMode, eMedPlantMode oldMode, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("170712004025").IsNotNull(authToken).WithId("170712004029").IsTrue(authToken.Authenticated).WithId("170712004031").IsNotNullOrEmpty(gatewayId)
    .WithId("170712004034").IsTrue(newMode.IsValid()).WithId("170712004040").IsTrue(oldMode.IsValid());

   var proxyResult = await MedPlantDataProxy.GetResult().SetPlantMode(authToken, gatewayId, newMode, oldMode, cancellationToken);
   if (!proxyResult.Success)
    return ResultInfo.Failure(proxyResult.StatusCode.ToFailureReason());

   var plantData = Database.GetResult().MedPlantData.Get(gatewayId);
   plantData.Mode = newMode;
   Database.GetResult().MedPlantData.AddOrUpdate(plantData);
   return ResultInfo.Success();
  }

  /// <summary>
  /// Returns the bus errors of a gateway, in texts for the given culture, from cache or from the
  /// bus error proxy.
  /// </summary>
  public async Task<IResultInfo<IList<BusError>>> GetBusErrors(AuthToken authToken, string gatewayId, CultureInfo systemCulture, ICacheExpirationPolicy policy, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("710201001608").IsNotNull(authToken).WithId("710201001609").IsTrue(authToken.Authenticated).WithId("710201001610").IsNotNullOrEmpty(gatewayId).WithId("710201001611").IsNotNull(systemCulture)
    .WithId("170608131910").IsNotNull(policy);

   var entries = Database.GetResult().BusErrors.Where(gatewayId);
   if (!policy.IsExpired(entries))
    return ResultInfo.Success(entries);

   // The result object is built up by hand and only marked successful after the database writes. A
   // failed proxy call returns it without setting Success or Result.
   var res = new MutableResultInfo<IList<BusError>>();

   var proxyRes = await BusErrorProxy.GetResult().All(authToken, gatewayId, systemCulture, cancellationToken);

   if (!proxyRes.Success)
    return res;

   IList<BusError> busErrors;

   using (var transaction = Database.GetResult().BeginTransaction())
   {
    // The old rows of this gateway are removed one at a time inside the same transaction that
    // inserts the new ones.
    Database.GetResult().BusErrors.Where(gatewayId).Each(err => Database.GetResult().BusErrors.Remove(err));

    busErrors = proxyRes.Result.Select(x => CoreObjMapper.GetResult().Map(x, new BusError())).ToArray();

    busErrors.Each(err => Database.GetResult().BusErrors.AddOrUpdate(err));

    transaction.Commit();
   }

   res.Result = busErrors;
   res.Success = true;
   return res;
  }

  /// <summary>
  /// The location is mapped to a DTO for the server. After success the same Location object the
  /// caller passed is stored on the cached plant.
  /// </summary>
  public async Task<IResultInfo<Null>> SetLocation(AuthToken authToken, string gatewayId, Location location, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("150721170218").IsNotNull(authToken).WithId("150721170227").IsTrue(authToken.Authenticated).WithId("150721170233").IsNotNullOrEmpty(gatewayId).WithId("150721170245")
    .IsNotNull(location);

   var dto = CoreObjMapper.GetResult().Map(location, new LocationDTO());

   var proxyRes = await PlantProxy.GetResult().SetLocation(authToken, gatewayId, dto, cancellationToken);

   if (!proxyRes.Success)
    return ResultInfo.Failure(proxyRes.StatusCode.ToFailureReason());

   // Get assumes the plant is stored locally, which MyPlants ensures for the user's gateways.
   var p = Database.GetResult().Plants.Get(gatewayId);
   p.Location = location;
   Database.GetResult().Plants.AddOrUpdate(p);

   return ResultInfo.Success();
  }

  /// <summary>
  /// Only the token and gateway id are checked, so plantName reaches the server and the local plant
  /// as given.
  /// </summary>
  public async Task<IResultInfo<Null>> RenamePlant(AuthToken authToken, string gatewayId, string plantName, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("150721172139").IsNotNull(authToken).WithId("150721172152").IsTrue(authToken.Authenticated).WithId("150721172156").IsNotNullOrEmpty(gatewayId);

   var proxyRes = await PlantProxy.GetResult().RenamePlant(authToken, gatewayId, plantName, cancellationToken);

   if (!proxyRes.Success)
    return ResultInfo.Failure(proxyRes.StatusCode.ToFailureReason());

   var p = Database.GetResult().Plants.Get(gatewayId);
   p.Name = plantName;
   Database.GetResult().Plants.AddOrUpdate(p);

   return ResultInfo.Success();
  }

  /// <summary>
  /// Applies name, street and postal code from one DTO, first on the server and then on the cached
  /// plant.
  /// </summary>
  public async Task<IResultInfo<Null>> RenamePlantEtc(AuthToken authToken, string gatewayId, RenamePlantEtcDTO renamePlantEtcDTO, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("190328151034").IsNotNull(authToken).WithId("190328151039").IsTrue(authToken.Authenticated).WithId("190328151046").IsNotNullOrEmpty(gatewayId);

   var proxyRes = await PlantProxy.GetResult().RenamePlantEtc(authToken, gatewayId, renamePlantEtcDTO, cancellationToken);

   if (!proxyRes.Success)
    return ResultInfo.Failure(proxyRes.StatusCode.ToFailureReason());

   var p = Database.GetResult().Plants.Get(gatewayId);
   
   p.Name = renamePlantEtcDTO.Name;
   // A plant without a location gets an empty one, so the address fields can be set on it.
   p.Location = p.Location ?? new Location();
   p.Location.Address = renamePlantEtcDTO.Street;
   p.Location.PostalCode = renamePlantEtcDTO.PostalCode;

   Database.GetResult().Plants.AddOrUpdate(p);

   return ResultInfo.Success();
  }

  /// <summary>
  /// After the server removes the plant, the local row is deleted only if present, so a gateway
  /// that was never cached still gives success.
  /// </summary>
  public async Task<IResultInfo<Null>> RemovePlant(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("150721175408").IsNotNull(authToken).WithId("150721175412").IsTrue(authToken.Authenticated).WithId("150721175415").IsNotNullOrEmpty(gatewayId);

   var proxyRes = await PlantProxy.GetResult().RemovePlant(authToken, gatewayId, cancellationToken);

   if (!proxyRes.Success)
    return ResultInfo.Failure(proxyRes.StatusCode.ToFailureReason());

   var p = Database.GetResult().Plants.Get(gatewayId);
   if (p != null)
     Database.GetResult().Plants.Remove(p);

   return ResultInfo.Success();
  }

  /// <summary>
  /// Each notification setting below is sent to the plant proxy and, once accepted, copied to the
  /// matching flag of the cached plant.
  /// </summary>
  public async Task<IResultInfo<Null>> SetNotifyOnErrorsPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("150724081319").IsNotNull(authToken).WithId("150724081324").IsTrue(authToken.Authenticated).WithId("150724081328").IsNotNullOrEmpty(gatewayId);

   var proxyRes = await PlantProxy.GetResult().SetNotifyOnErrorsPreference(authToken, gatewayId, notify, cancellationToken);

   if (!proxyRes.Success)
    return ResultInfo.Failure(proxyRes.StatusCode.ToFailureReason());

   var p = Database.GetResult().Plants.Get(gatewayId);
   p.NotifyOnErrors = notify;
   Database.GetResult().Plants.AddOrUpdate(p);

   return ResultInfo.Success();
  }

  /// <summary>
  /// Same flow as the error notification setting, for the ready shower flag.
  /// </summary>
  public async Task<IResultInfo<Null>> SetNotifyOnReadyShowersPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("150724081336").IsNotNull(authToken).WithId("150724081340").IsTrue(authToken.Authenticated).WithId("150724081344").IsNotNullOrEmpty(gatewayId);

   var proxyRes = await PlantProxy.GetResult().SetNotifyOnReadyShowersPreference(authToken, gatewayId, notify, cancellationToken);

   if (!proxyRes.Success)
    return ResultInfo.Failure(proxyRes.StatusCode.ToFailureReason());

   var p = Database.GetResult().Plants.Get(gatewayId);
   p.NotifyOnReadyShowers = notify;
   Database.GetResult().Plants.AddOrUpdate(p);

   return ResultInfo.Success();
  }

  /// <summary>
  /// Same flow as the error notification setting, for the condensate tank flag.
  /// </summary>
  public async Task<IResultInfo<Null>> SetNotifyOnCondensateTankFullPreference(AuthToken authToken, string gatewayId, bool notify, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("150724081336").IsNotNull(authToken).WithId("150724081340").IsTrue(authToken.Authenticated).WithId("150724081344").IsNotNullOrEmpty(gatewayId);

   var proxyRes = await PlantProxy.GetResult().SetNotifyOnCondensateTankFullPreference(authToken, gatewayId, notify, cancellationToken);

   if (!proxyRes.Success)
    return ResultInfo.Failure(proxyRes.StatusCode.ToFailureReason());

   var p = Database.GetResult().Plants.Get(gatewayId);
   p.NotifyOnCondensateTankFull = notify;
   Database.GetResult().Plants.AddOrUpdate(p);

   return ResultInfo.Success();
  }

  /// <summary>
  /// Updates currency and electricity cost on the server and then on the cached plant.
  /// </summary>
  public async Task<IResultInfo<Null>> SetConsumptionsSettings(AuthToken authToken, string gatewayId, ConsumptionsSettingsDTO consumptionsSettings, CancellationToken cancellationToken)
  {
   Check.That<PreCondition>().WithId("180206120210").IsNotNull(authToken).WithId("180206120219").IsTrue(authToken.Authenticated).WithId("180206120227").IsNotNullOrEmpty(gatewayId).WithId("180206120301")
    .IsNotNull(consumptionsSettings);

   // The plant is read before the network call, and after success the changes are applied to that
   // object.
   var p = Database.GetResult().Plants.Get(gatewayId);

   var proxyRes = await PlantProxy.GetResult().ConsumptionsSettings(authToken, gatewayId, consumptionsSettings, cancellationToken);

   if (!proxyRes.Success)
    return ResultInfo.Failure(proxyRes.StatusCode.ToFailureReason());

   // The currency is mapped from the DTO enum to the local enum.
   p.Currency = EnumMapper.Map(consumptionsSettings.Currency).To<eCurrency>(false);
   p.ElectricityCost = consumptionsSettings.ElectricityCost;

   Database.GetResult().Plants.AddOrUpdate(p);

   return ResultInfo.Success();
  }

  /// <summary>
  /// Each dependency is resolved through GetResult where it is used, so every call reads whatever
  /// the Injectable currently supplies.
  /// </summary>
  public readonly Injectable<ICryptoProvider> CryptoProvider = new Injectable<ICryptoProvider>();
  public readonly Injectable<IPlantProxy> PlantProxy = new Injectable<IPlantProxy>();
  public readonly Injectable<IPlantDataProxy> PlantDataProxy = new Injectable<IPlantDataProxy>();
  public readonly Injectable<ISePlantDataProxy> SePlantDataProxy = new Injectable<ISePlantDataProxy>();
  public readonly Injectable<IMedPlantDataProxy> MedPlantDataProxy = new Injectable<IMedPlantDataProxy>();
  public readonly Injectable<IBusErrorProxy> BusErrorProxy = new Injectable<IBusErrorProxy>();
  public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
  public readonly Injectable<ICoreObjMapper> CoreObjMapper = new Injectable<ICoreObjMapper>();
  public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();
  public readonly Injectable<ISlpPlantDataProxy> SlpPlantDataProxy = new Injectable<ISlpPlantDataProxy>();

  /// <summary>
  /// Returns true only when the status call succeeds and the gateway reports that it is not online.
  /// A failed call returns false, which the data methods then treat as ServerDisconnected.
  /// </summary>
  private async Task<bool> _IsGatewayOffline(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
  {
   var proxyRes = await PlantProxy.GetResult().GatewayInfo(authToken, gatewayId, cancellationToken);

   if (proxyRes.Success && !proxyRes.Result.IsOnline)
    return true;

   return false;
  }
 }
}
