/*
 * Wraps another gateway registration proxy so that a registration answered with HTTP 405
 * (MethodNotAllowed) renews the auth token through the base class's RenewalService and, if renewal
 * succeeds, retries once with the same token object; other results pass through unchanged.
 */
#region Imports

using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
// ReSharper disable ExplicitCallerInfoArgument

#endregion

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class GwRegistrationProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, IGwRegistrationProxy
    {
        private readonly IGwRegistrationProxy m_gwRegistrationProxy;

        public GwRegistrationProxyWithAuthTokenRenewal(IGwRegistrationProxy gwRegistrationProxy)
        {
            Check.That<PreCondition>().WithId("151028103443").IsNotNull(gwRegistrationProxy);

            m_gwRegistrationProxy = gwRegistrationProxy;
        }

        #region IGwRegistrationProxy

        public async Task<ProxyResult<Null>> Register(AuthToken authToken, BrineNex.Common.Communications.Models.GwRegistrationRequestDTO request, string appId, CancellationToken cancellationToken)
        {
            var operationResult = await m_gwRegistrationProxy.Register(authToken, request, appId, cancellationToken);

            // Renewal is attempted only after a 405; if TryRenewAsync returns false, the 405
            // result is returned as is.
            if (operationResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed &&
                await authToken.TryRenewAsync(RenewalService, cancellationToken))
            {
                // Single retry: its result replaces the first even if it is again 405, so there is
                // no loop.
                operationResult = await m_gwRegistrationProxy.Register(authToken, request, appId, cancellationToken);
            }

            return operationResult;
        }

        #endregion IGwRegistrationProxy
    }
}
