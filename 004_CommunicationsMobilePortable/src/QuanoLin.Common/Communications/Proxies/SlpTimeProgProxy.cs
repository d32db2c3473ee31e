/*
 * Reads and writes the circulation-pump weekly time program of one gateway through the
 * v2/remote/timeProgs endpoints. GetTimeProg requests a dictionary keyed by program id and
 * extracts the single circulation-pump plan. It then rewraps that plan so callers get a
 * ProxyResult of the plan itself, not of the dictionary. Both methods check the token and gateway
 * id before any URI is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Remote.TimeProg;
using QuanoLin.Mobile.Communications.Infrastructure;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using QuanoLin.Mobile.Communications.Infrastructure.Extensions;
using eProgId = QuanoLin.Mobile.Entities.eProgId;


namespace QuanoLin.Mobile.Communications.Proxies
{
    public class SlpTimeProgProxy : ProxyBase, ISlpTimeProgProxy
    {
        public async Task<ProxyResult<PackedWeeklyPlanDTO>> GetTimeProg(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            Check.That().WithId("181022172547").IsNotNull(authToken)
                         .WithId("181022172552").IsTrue(authToken.Authenticated)
                         .WithId("181022172556").IsNotNullOrEmpty(gatewayId);

            // The program id segment is the enum member's name here: gateway "GW1" gives
            // v2/remote/timeProgs/GW1/eProgIdCirculationPump_Slp.
            var requestUri = "v2/remote/timeProgs/{0}/{1}".FormatMe(gatewayId, eProgIdDTO.eProgIdCirculationPump_Slp.ToString());

            var proxyResult = await Factory.Create<Dictionary<eProgId, PackedWeeklyPlanDTO>>(requestUri)
                                           .ExecuteGetAsync(authToken, cancellationToken);

            if (proxyResult.Success)
            {
                // If a successful response lacks the circulation-pump key, the result falls back
                // to the Null.OfType value instead of failing on the lookup.
                var value = proxyResult.Result.GetValueOrDefault(eProgId.eProgIdCirculationPump_Slp, Null.OfType<PackedWeeklyPlanDTO>);
                // Success and status code are copied from the dictionary response, so only the
                // payload type changes.
                return new ProxyResult<PackedWeeklyPlanDTO>(proxyResult.Success, proxyResult.StatusCode, value);
            }
            else
            {
                // On failure the original status code is kept, so the caller can still see why the
                // request failed.
                return new ProxyResult<PackedWeeklyPlanDTO>(false, proxyResult.StatusCode, Null.OfType<PackedWeeklyPlanDTO>());
            }
        }


        public Task<ProxyResult<Null>> SetTimeProg(AuthToken authToken, string gatewayId, PackedWeeklyPlanDTO packedWeeklyPlan, CancellationToken cancellationToken)
        {
            Check.That().WithId("181022172600").IsNotNull(authToken)
                         .WithId("181022172604").IsTrue(authToken.Authenticated)
                         .WithId("181022172607").IsNotNullOrEmpty(gatewayId)
                         .WithId("181022172610").IsNotNull(packedWeeklyPlan);

            // The cast puts the enum's integer value into the path, not its name as in
            // GetTimeProg.
            var requestUri = "v2/remote/timeProgs/{0}/{1}".FormatMe(gatewayId, (int)eProgId.eProgIdCirculationPump_Slp);

            return Factory.Create<Null>(requestUri)
                          .ExecutePostAsync(authToken, packedWeeklyPlan, cancellationToken);
        }
    }
}
