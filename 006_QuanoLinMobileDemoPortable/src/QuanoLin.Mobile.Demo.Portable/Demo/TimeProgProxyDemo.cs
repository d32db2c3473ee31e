/*
 * Same pass-through-or-demo pattern for the other time-program family: when the global demo flag
 * is off, calls go to the injected proxy; otherwise, after the base-class delay, reads come from
 * the demo database's time programs and writes return success. Unlike the lookup by trial in the
 * sibling demo, reads fetch the gateway's program directly and expect it to exist.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using BrineNex.Common.Communications.Models.Velis.TimeProg;
using BrineNex.Common.Utils;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;

using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Demo
{
    public class TimeProgProxyDemo : ProxyDemoBase, ITimeProgProxy
    {
        /// <summary>
        /// Real proxy that handles every call when demo mode is off.
        /// </summary>
        private readonly ITimeProgProxy m_timeProgProxy;

        public TimeProgProxyDemo(ITimeProgProxy timeProgProxy)
        {
            // A null proxy is rejected here, since non-demo calls use it unchecked.
            Check.That<PreCondition>()
                .WithId("710201001650")
                .IsNotNull(timeProgProxy);

            m_timeProgProxy = timeProgProxy;
        }
        
        public async Task<ProxyResult<PackedWeeklyPlanDTO>> GetTimeProg(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            if (!AppState._.DemoMode)
            {
                var task = m_timeProgProxy.GetTimeProg(authToken, gatewayId, cancellationToken);
                return await task;
            }
            else
            {
                await Task.Delay(Delay, cancellationToken);
                var timeProg = Database._.TimeProgs.Get(gatewayId);
                // The weekly plan is packed before mapping, because the result type is the packed
                // transfer object.
                var g = PackedWeeklyPlan.FromWeeklyPlan(timeProg.WeeklyPlan);
                var result = DemoObjMapper._.Map(g, new PackedWeeklyPlanDTO());
                return new ProxyResult<PackedWeeklyPlanDTO>(true, 200, result);
            }
        }

        public async Task<ProxyResult<Null>> SetTimeProg(AuthToken authToken, string gatewayId, PackedWeeklyPlanDTO packedWeeklyPlan, CancellationToken cancellationToken)
        {
            if (!AppState._.DemoMode)
            {
                var task = m_timeProgProxy.SetTimeProg(authToken, gatewayId, packedWeeklyPlan, cancellationToken);
                return await task;
            }
            else
            {
                // The wait honours cancellation, then success is reported with an empty payload.
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }
        }
    }
}
