/*
 * Calls the v2/velis/reports endpoints for one gateway: a GET that returns consumption sequences
 * filtered by energy usage, and a POST that resets the reports. Both methods require a non-null,
 * authenticated token and a non-empty gateway id before the route is built.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Proxies
{
   public class ReportProxy : ProxyBase, IReportProxy
   {
      public Task<ProxyResult<List<SequenceDTO>>> ConsKwhSequences(AuthToken authToken, string gatewayId, IEnumerable<eEnergyUsageDTO> usages, CancellationToken cancellationToken)
      {
         Check.That<PreCondition>()
            .WithId("710201000531").IsNotNull(authToken)
            .WithId("710201000532").IsTrue(authToken.Authenticated)
            .WithId("710201000533").IsNotNullOrEmpty(gatewayId);

         // QueryStringBuilder() comes from ProxyBase; concatenating the builder onto the route
         // appends its usages query, whose value is empty when usages is null.
         var builder = QueryStringBuilder().EnergyUsages(usages);
         var query = "v2/velis/reports/{0}".FormatMe(gatewayId) + builder;
         return Factory.Value.Create<List<SequenceDTO>>(query).ExecuteGetAsync(authToken, cancellationToken);
      }

      public Task<ProxyResult<Null>> Reset(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
      {
         Check.That<PreCondition>()
            .WithId("710201000540").IsNotNull(authToken)
            .WithId("710201000541").IsTrue(authToken.Authenticated)
            .WithId("710201000542").IsNotNullOrEmpty(gatewayId);

         var query = "v2/velis/reports/{0}/reset".FormatMe(gatewayId);
         // The reset call has no content to send, so Null.Instance is posted as the payload.
         return Factory.Value.Create<Null>(query).ExecutePostAsync<Null>(authToken, Null.Instance, cancellationToken);
      }
   }
}
