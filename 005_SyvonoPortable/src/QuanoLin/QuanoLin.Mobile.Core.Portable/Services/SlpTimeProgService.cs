/*
 * Gets and saves a gateway's weekly time program through a remote proxy, and keeps a copy in the
 * local database as a cache. It also checks whether upcoming slices leave too little time to heat
 * water. GetTimeProg returns the cached entry while the caller's expiration policy still accepts
 * it. Otherwise it asks the proxy, maps the packed DTO to a weekly plan, and either updates or
 * removes the cache entry. SetTimeProg sends the plan first and writes the cache only after the
 * proxy reports success. AnySliceTooCloseTogether reads the heat rate, comfort temperature and
 * plant local time from the database.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using BrineNex.Common.TimeProg;
using BrineNex.Common.Communications.Models.Remote.TimeProg;

namespace QuanoLin.Mobile.Core.Services
{
  public class SlpTimeProgService : DiagnosableObject, ISlpTimeProgService
  {
    public readonly Injectable<ISlpTimeProgProxy> TimeProgProxy = new Injectable<ISlpTimeProgProxy>();
    public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
    public readonly Injectable<ICoreObjMapper> CoreObjMapper = new Injectable<ICoreObjMapper>();
    public readonly Injectable<IClock> Clock = new Injectable<IClock>();

    public async Task<IResultInfo<SlpTimeProg>> GetTimeProg(AuthToken authToken, string gatewayId,
      ICacheExpirationPolicy policy, CancellationToken cancellationToken)
    {
      Check.That<PreCondition>().WithId("181023090809").IsNotNull(authToken).WithId("181023090812").IsTrue(authToken.Authenticated)
        .WithId("181023090815").IsNotNullOrEmpty(gatewayId, true)
        .WithId("181023090818").IsNotNull(policy);
      var cachedItem = Database._.SlpTimeProgs.TryGet(gatewayId);
      if (!policy.IsExpired(cachedItem))
        return ResultInfo.Success(cachedItem);
      using (var perfLogger = CodePerformanceLogger.Create("SlpTimeProgService.GetTimeProg"))
      {
        var resultInfo = await TimeProgProxy._.GetTimeProg(authToken, gatewayId, cancellationToken);
        if (!resultInfo.Success)
          return ResultInfo.Failure<SlpTimeProg>(resultInfo.StatusCode.ToFailureReason());
        // A successful call with a null result removes the cached entry and returns success
        // carrying a null program.
        SlpTimeProg timeProg = null;
        if (resultInfo.Result != null)
        {
          var packedWeeklyPlan = CoreObjMapper._.Map(resultInfo.Result, new PackedWeeklyPlan());
          timeProg = new SlpTimeProg { GatewayId = gatewayId, WeeklyPlan = packedWeeklyPlan.ToWeeklyPlan() };
          Database._.SlpTimeProgs.AddOrUpdate(timeProg);
        }
        else
        {
          Database._.SlpTimeProgs.Remove(gatewayId);
        }
        return ResultInfo.Success(timeProg);
      }
    }

    public async Task<IResultInfo<Null>> SetTimeProg(AuthToken authToken, string gatewayId,
      WeeklyPlan weeklyPlan, CancellationToken cancellationToken)
    {
      Check.That<PreCondition>().WithId("181023092139").IsNotNull(authToken).WithId("181023092141").IsTrue(authToken.Authenticated)
        .WithId("181023092147").IsNotNullOrEmpty(gatewayId, true);
      // Packing works on a clone, while the caller's original plan is the object cached below.
      var packedWeeklyPlan = PackedWeeklyPlan.FromWeeklyPlan(weeklyPlan.Clone());
      var weeklyPlanDto = CoreObjMapper._.Map(packedWeeklyPlan, new PackedWeeklyPlanDTO());
      var resultInfo = await TimeProgProxy._.SetTimeProg(authToken, gatewayId, weeklyPlanDto, cancellationToken);
      if (!resultInfo.Success)
        return ResultInfo.Failure(resultInfo.StatusCode.ToFailureReason());
      // The id is trimmed for the cache key here, whereas GetTimeProg uses gatewayId exactly as
      // passed.
      var timeProg = new SlpTimeProg { GatewayId = gatewayId.Trim(), WeeklyPlan = weeklyPlan };
      Database._.SlpTimeProgs.AddOrUpdate(timeProg);
      return ResultInfo.Success();
    }

    /// <summary>
    /// Returns minutes as (toTemp - fromTemp) * 60 / heatRate, so heatRate acts as degrees per
    /// hour: 20 to 50 at 60 gives 30 * 60 / 60 = 30 minutes. With no rise it returns zero, and with
    /// a non-positive rate it returns seven days so that every slice counts as too close.
    /// </summary>
    private static TimeSpan _TimeRequiredToHeatWater(decimal fromTemp, decimal toTemp, decimal heatRate)
    {
      if (fromTemp >= toTemp)
        return TimeSpan.Zero;
      if (heatRate <= 0)
        return TimeSpan.FromDays(7);
      return TimeSpan.FromMinutes((double)((toTemp - fromTemp) * 60 / heatRate));
    }

    public bool AnySliceTooCloseTogether(SlpTimeProg timeProg, bool preHeatingOn, decimal? comfortTemp)
    {
      Check.That<PreCondition>().WithId("181031124022").IsNotNull(timeProg);
      var gatewayId = timeProg.GatewayId;
      var heatRate = Database._.PlantSettings.Get(gatewayId, ePlantSettingId.SlpTimeProgHeatRate).Value;
      var plantData = Database._.SlpPlantData.Get(gatewayId);
      var plant = Database._.Plants.Get(gatewayId);
      // Heating is always computed from a fixed starting temperature of 20, not a measured one.
      const decimal kCurrentTemp = 20;
      // An explicit comfortTemp overrides the stored comfort temperature.
      var requiredTime = _TimeRequiredToHeatWater(kCurrentTemp, comfortTemp ?? plantData.ComfortTemperature, heatRate);
      var sliceRecords = timeProg.WeeklyPlan.NextSlicesFromNowOn(plant.LocalTime(Clock._)).ToArray();
      // With preheating on, only records whose Item3 is 0 are checked, otherwise only those whose
      // Item3 is 1. The result is true when any checked record's Item2 is shorter than the
      // required heating time.
      if (preHeatingOn)
        return sliceRecords.Any(x => x.Item3 == 0 && x.Item2 < requiredTime);
      return sliceRecords.Any(x => x.Item3 == 1 && x.Item2 < requiredTime);
    }
  }
}
