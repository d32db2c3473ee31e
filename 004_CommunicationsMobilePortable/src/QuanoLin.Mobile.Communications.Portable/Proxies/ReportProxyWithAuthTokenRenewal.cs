/*
 * Decorates another IReportProxy so that each report call can be retried once after a token
 * renewal. Each method forwards to the wrapped proxy first; when that response has status 405
 * Method Not Allowed and renewing the token through the shared RenewalService succeeds, the same
 * call is repeated with the same AuthToken instance and its result replaces the first. In every
 * other case the first result is returned unchanged.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
   public class ReportProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, IReportProxy
   {
      private readonly IReportProxy m_reportProxy;

      public ReportProxyWithAuthTokenRenewal(IReportProxy reportProxy)
      {
         // The wrapped proxy is required at construction because every method forwards to it.
         Check.That<PreCondition>()
            .WithId("150922113708").IsNotNull(reportProxy);

         m_reportProxy = reportProxy;
      }

      public async Task<ProxyResult<List<SequenceDTO>>> ConsKwhSequences(AuthToken authToken, string gatewayId,
                                                                         IEnumerable<eEnergyUsageDTO> usages,
                                                                         CancellationToken cancellationToken)
      {
         var proxyResult = await m_reportProxy.ConsKwhSequences(authToken, gatewayId, usages, cancellationToken);
         // The && short-circuits, so renewal is attempted only after a 405; if renewal fails, the
         // 405 result is what the caller gets.
         if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed &&
             await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
         {
            proxyResult = await m_reportProxy.ConsKwhSequences(authToken, gatewayId, usages, cancellationToken);
         }
         return proxyResult;
      }

      public async Task<ProxyResult<Null>> Reset(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
      {
         var proxyResult = await m_reportProxy.Reset(authToken, gatewayId, cancellationToken);
         // Same single retry as ConsKwhSequences: at most two calls to the wrapped Reset per
         // invocation.
         if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed &&
             await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
         {
            proxyResult = await m_reportProxy.Reset(authToken, gatewayId, cancellationToken);
         }
         return proxyResult;
      }
   }
}
