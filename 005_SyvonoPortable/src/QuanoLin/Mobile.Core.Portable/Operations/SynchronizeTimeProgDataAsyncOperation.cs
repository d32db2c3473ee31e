/*
 * Reloads the weekly time program of the current gateway from the server and checks it against the
 * plan cached when the operation was queued. OnBeforeEnqueue clones the cached plan as the
 * expected value. The run waits two seconds, fetches the packed plan, unpacks it and stores it, or
 * removes the cached entry when the server returns none. For heaters that use temperature as
 * setpoint, each slot's Quantity is recomputed from its Temperature before saving. A missing or
 * different plan makes the operation fail.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UtilsLite;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Helpers;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SynchronizeTimeProgDataAsyncOperation : AsyncOperationBase
    {
        private WeeklyPlan m_weeklyPlan;

        public readonly Injectable<ITimeProgProxy> TimeProgProxy = new Injectable<ITimeProgProxy>();
        public readonly Injectable<IWheCalculatorFactory> WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();

        internal SynchronizeTimeProgDataAsyncOperation(AppStateSnapshot appState)
            : base(eOperationId.SynchronizeTimeProgData, appState)
        {
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // The delay takes the operation's token, so a cancellation during the wait ends the
            // run with an exception rather than a failure result.
            await Task.Delay(2000, m_cancellationTokenSource.Token);
            string gwId = m_appState.CurrentGatewayId;
            ProxyResult<BrineNex.Common.Communications.Models.Velis.TimeProg.PackedWeeklyPlanDTO> proxyResult = await TimeProgProxy.
                @_.GetTimeProg(m_appState.AuthToken, gwId, m_cancellationTokenSource.Token);
            if (!proxyResult.Success)
            {
                // The HTTP status code of the failed call is turned into the failure reason.
                return ResultInfo.Failure(HttpStatusCodeHelper.ToFailureReason(proxyResult.StatusCode));
            }
            TimeProg item = null;
            if (proxyResult.Result != null)
            {
                PackedWeeklyPlan packedWeeklyPlan = CoreObjMapper.Map(proxyResult.Result, new PackedWeeklyPlan());
                item = new TimeProg()
                {
                    GatewayId = gwId,
                    WeeklyPlan = packedWeeklyPlan.ToWeeklyPlan(null)
                };
                bool useTemperatureAsSetpoint = WheTypeHelper.UseTemperatureAsSetpoint(Database.Plants.Get(gwId).WheType);
                if (useTemperatureAsSetpoint)
                {
                    var calc = WheCalculatorFactory.@_.Create(gwId);
                    // Every slot of every day gets Quantity = ShowersFromTemperature(Temperature),
                    // using a calculator created for this gateway.
                    item.WeeklyPlan.
                        SelectMany(x => x.Value).
                        Each(x => x.Quantity = calc.ShowersFromTemperature(x.Temperature));
                }
                Database.TimeProgs.AddOrUpdate(item);
            }
            else
            {
                // A null result means the server holds no program, so the cached one is dropped
                // and the check below fails.
                Database.TimeProgs.Remove(gwId);
            }
            m_cancellationTokenSource.Token.ThrowIfCancellationRequested();
            // A null item fails even though the cache was updated, because the expected plan
            // cannot be matched.
            if (item == null || !item.WeeklyPlan.Equals(m_weeklyPlan))
            {
                Logger.WriteWarning("\"TimeProg.WeeklyPlan\" is different from the expected value");
                return ResultInfo.Failure();
            }
            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            var timeProg = Database.TimeProgs.Get(m_appState.CurrentGatewayId);
            // The plan is cloned so that later changes to the cached object leave the expected
            // value as it was at queue time.
            m_weeklyPlan = timeProg.WeeklyPlan.Clone();
        }
    }
}
