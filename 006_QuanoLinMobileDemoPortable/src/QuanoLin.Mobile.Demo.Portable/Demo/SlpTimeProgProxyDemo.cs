/*
 * Forwards each time-program read or write to the wrapped real proxy, unless the app-wide demo
 * flag is on; then it answers from the local demo database after an artificial delay. Demo reads
 * pack the stored weekly plan for the gateway and map it onto a transfer object, while demo writes
 * only report success. The flag is checked on every call, so toggling demo mode affects the next
 * request without rebuilding this object.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using BrineNex.Common.Communications.Models.Remote.TimeProg;
using BrineNex.Common.TimeProg;
using BrineNex.Common.Utils;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Demo
{
    public class SlpTimeProgProxyDemo : ProxyDemoBase, ISlpTimeProgProxy
    {
        /// <summary>
        /// Real proxy that serves every call made outside demo mode.
        /// </summary>
        private readonly ISlpTimeProgProxy m_timeProgProxy;

        public SlpTimeProgProxyDemo(ISlpTimeProgProxy timeProgProxy)
        {
            // Fails fast on a null proxy, because non-demo calls dereference it with no further
            // check.
            Check
                .That<PreCondition>() 
                .WithId("181023103627")
                .IsNotNull(timeProgProxy);

            m_timeProgProxy = timeProgProxy;
        }
        
        internal Infrastructure.IDemoObjMapper ObjMapper { get { return DemoObjMapper._; } }

        public async Task<ProxyResult<PackedWeeklyPlanDTO>> GetTimeProg(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            if (!AppState._.DemoMode)
            {
                var task = m_timeProgProxy.GetTimeProg(authToken, gatewayId, cancellationToken);
                return await task;
            }
            else
            {
                // Delay comes from the shared demo base; a cancelled token ends the wait with an
                // exception before any lookup runs.
                await Task.Delay(Delay, cancellationToken);

                var slpTimeProg = Database._.SlpTimeProgs.TryGet(gatewayId);
                // A gateway with no stored program still yields success with an empty plan, not an
                // error.
                if (slpTimeProg == null)
                    return new ProxyResult<PackedWeeklyPlanDTO>(true, 200, new PackedWeeklyPlanDTO());
                
                // The stored plan is converted to its packed form first, because the mapper fills
                // the packed transfer object.
                var g = PackedWeeklyPlan.FromWeeklyPlan(slpTimeProg.WeeklyPlan);
                var result = ObjMapper.Map(g, new PackedWeeklyPlanDTO());
                return  new ProxyResult<PackedWeeklyPlanDTO>(true, 200, result);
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
                // Demo writes keep the same cancellable delay so callers see similar timing and
                // cancellation.
                await Task.Delay(Delay, cancellationToken);
                return new ProxyResult<Null>(true, 200, null);
            }
        }
    }
}
