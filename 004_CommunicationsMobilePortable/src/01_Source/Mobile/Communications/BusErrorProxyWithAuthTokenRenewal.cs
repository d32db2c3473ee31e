/*
 * Wraps another bus error proxy so that each call is first made as is. If the server answers 405
 * Method Not Allowed, the token is renewed through the base class's renewal service and the same
 * call is repeated once with the same arguments. The second attempt's result is passed back with
 * no further retry. Any other status, or a failed renewal, returns the first result.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;
using UtilsLite.Diagnostics;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class BusErrorProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, IBusErrorProxy
    {
        /// <summary>
        /// The inner proxy does the actual requests, and the constructor requires it to be
        /// non-null.
        /// </summary>
        private readonly IBusErrorProxy m_busErrorProxy;

        public BusErrorProxyWithAuthTokenRenewal(IBusErrorProxy busErrorProxy)
        {
            Check.That<PreCondition>().WithId("150922110317").IsNotNull(busErrorProxy);

            m_busErrorProxy = busErrorProxy;
        }

        public async Task<ProxyResult<List<BusErrorDTO>>> All(AuthToken authToken, string gatewayId,CultureInfo systemCulture,
                                                             CancellationToken cancellationToken)
        {
            ProxyResult<List<BusErrorDTO>> proxyResult = await m_busErrorProxy.All(authToken, gatewayId,systemCulture, cancellationToken);

            // Because && short-circuits, renewal is only tried when the status is 405. The same
            // token object is then reused for the retry.
            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync( RenewalService, cancellationToken))
                return await m_busErrorProxy.All(authToken, gatewayId,systemCulture, cancellationToken);

            return proxyResult;
        }

        public async Task<ProxyResult<Null>> Reset(AuthToken authToken, string gatewayId, int faultIndex, byte multiplicity,
                                                   CancellationToken cancellationToken)
        {
            ProxyResult<Null> proxyResult = await m_busErrorProxy.Reset(authToken, gatewayId,faultIndex,multiplicity, cancellationToken);

            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync( RenewalService, cancellationToken))
                return await m_busErrorProxy.Reset(authToken, gatewayId,faultIndex,multiplicity, cancellationToken);

            return proxyResult;
        }
    }
}
