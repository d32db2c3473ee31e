/*
 * Wraps another time-program proxy so that each get or set call is retried once after renewing the
 * auth token. The call first goes to the wrapped proxy. If it answers MethodNotAllowed and renewal
 * through RenewalService succeeds, the same call is repeated and that second result is returned.
 * Otherwise the first result is returned as it is.
 */
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Mobile.Communications.Infrastructure.Extensions;
using UtilsLite;
using UtilsLite.Diagnostics;
using eProgId = QuanoLin.Mobile.Entities.eProgId;


namespace QuanoLin.Mobile.Communications.Proxies
{
    public class TimeProgProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, ITimeProgProxy
    {
        private readonly ITimeProgProxy m_timeProgProxy;

        public TimeProgProxyWithAuthTokenRenewal(ITimeProgProxy timeProgProxy)
        {
            // A null inner proxy is rejected here, so later calls never need to check it.
            Check.That().WithId("150922113512").IsNotNull(timeProgProxy);

            m_timeProgProxy = timeProgProxy;
        }

        public async Task<ProxyResult<PackedWeeklyPlanDTO>> GetTimeProg(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
        {
            var proxyResult = await m_timeProgProxy.GetTimeProg(authToken, gatewayId, cancellationToken);

            // Only MethodNotAllowed starts a renewal, and the && skips renewal for any other
            // status. If renewal fails, the original result is returned.
            if (proxyResult.StatusCode == HttpStatusCode.MethodNotAllowed &&
                await authToken.TryRenewAsync(RenewalService, cancellationToken))
            {
                // This is the only retry, and it reuses the authToken instance that was just
                // renewed. A second MethodNotAllowed is returned to the caller.
                proxyResult = await m_timeProgProxy.GetTimeProg(authToken, gatewayId, cancellationToken);
            }

            return proxyResult;
        }

        public async Task<ProxyResult<Null>> SetTimeProg(AuthToken authToken, string gatewayId, PackedWeeklyPlanDTO packedWeeklyPlan, CancellationToken cancellationToken)
        {
            var proxyResult = await m_timeProgProxy.SetTimeProg(authToken, gatewayId, packedWeeklyPlan, cancellationToken);

            if (proxyResult.StatusCode == HttpStatusCode.MethodNotAllowed &&
                await authToken.TryRenewAsync(RenewalService, cancellationToken))
            {
                // The unchanged weekly plan is sent again, at most once.
                proxyResult = await m_timeProgProxy.SetTimeProg(authToken, gatewayId, packedWeeklyPlan, cancellationToken);
            }

            return proxyResult;
        }
    }
}
