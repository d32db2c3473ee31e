/*
 * Reads and writes a gateway's weekly time program through v2/velis/timeProgs/{gatewayId}, where
 * the same URI serves GET for reading and POST for writing. Both methods validate the token and
 * gateway id, then return the request task from Factory directly without awaiting it.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Mobile.Communications.Infrastructure;
using QuanoLin.Mobile.Communications.Infrastructure.Extensions;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;


namespace QuanoLin.Mobile.Communications.Proxies
{
    public class TimeProgProxy : ProxyBase, ITimeProgProxy
    {
        public Task<ProxyResult<PackedWeeklyPlanDTO>> GetTimeProg(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            Check.That().WithId("710201001437").IsNotNull(authToken)
                         .WithId("710201001438").IsTrue(authToken.Authenticated)
                         .WithId("710201001439").IsNotNullOrEmpty(gatewayId);

            // For gateway "GW1" this formats to v2/velis/timeProgs/GW1. There is no program id
            // segment, so the response maps straight onto one PackedWeeklyPlanDTO.
            var requestUri = "v2/velis/timeProgs/{0}".FormatMe(gatewayId);

            return Factory.Create<PackedWeeklyPlanDTO>(requestUri)
                          .ExecuteGetAsync(authToken, cancellationToken);
        }


        public Task<ProxyResult<Null>> SetTimeProg(AuthToken authToken, string gatewayId, PackedWeeklyPlanDTO packedWeeklyPlan, CancellationToken cancellationToken)
        {
            Check.That().WithId("710201001440").IsNotNull(authToken)
                         .WithId("710201001441").IsTrue(authToken.Authenticated)
                         .WithId("710201001442").IsNotNullOrEmpty(gatewayId);

            var requestUri = "v2/velis/timeProgs/{0}".FormatMe(gatewayId);

            // The plan is sent as the POST body, and Null as the result type marks that no typed
            // result is expected.
            return Factory.Create<Null>(requestUri)
                          .ExecutePostAsync(authToken, packedWeeklyPlan, cancellationToken);
        }
    }
}
