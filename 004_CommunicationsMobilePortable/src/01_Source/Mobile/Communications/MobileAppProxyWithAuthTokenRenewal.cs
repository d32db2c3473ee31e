/*
 * Decorates a mobile app proxy. Register and Unregister are retried once after a successful token
 * renewal when the first attempt returns 405 Method Not Allowed. The version check and debug
 * property calls take no token and go straight to the inner proxy. The inner proxy is supplied
 * once through the constructor and is used for every call.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class MobileAppProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase,IMobileAppProxy
    {
        private readonly IMobileAppProxy m_mobileAppProxy;

        public MobileAppProxyWithAuthTokenRenewal(IMobileAppProxy mobileAppProxy)
        {
            Check.That<PreCondition>().WithId("151006103954").IsNotNull(mobileAppProxy);

            m_mobileAppProxy = mobileAppProxy;
        }

        /// <summary>
        /// Forwarded as is with no renewal step, since no token is passed in.
        /// </summary>
        public Task<ProxyResult<bool>> CheckVersion(eMobileOperatingSystemDTO operatingSystem, System.Version appVersion,
            string appId, CancellationToken cancellationToken)
        {
            return m_mobileAppProxy.CheckVersion(operatingSystem, appVersion, appId, cancellationToken);
        }

        public async Task<ProxyResult<Null>> Register(AuthToken authToken, MobileAppRegistrationDTO registrationDTO, CancellationToken cancellationToken)
        {
            ProxyResult<Null> proxyResult = await m_mobileAppProxy.Register(authToken, registrationDTO, cancellationToken);

            // If the retry after renewal also returns 405, that result goes back to the caller
            // rather than being retried again.
            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync( RenewalService, cancellationToken))
                return await m_mobileAppProxy.Register(authToken, registrationDTO, cancellationToken);

            return proxyResult;
        }

        public async Task<ProxyResult<Null>> Unregister(AuthToken authToken, string registrationId, CancellationToken cancellationToken)
        {
            ProxyResult<Null> proxyResult = await m_mobileAppProxy.Unregister(authToken, registrationId, cancellationToken);

            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync(RenewalService, cancellationToken))
                return await m_mobileAppProxy.Unregister(authToken, registrationId, cancellationToken);

            return proxyResult;
        }

        /// <summary>
        /// Forwarded unchanged, returning the inner proxy's task without awaiting it.
        /// </summary>
        public Task<ProxyResult<MobileDebugPropertiesDTO>> MobileDebugProperties(CancellationToken cancellationToken)
        {
            return m_mobileAppProxy.MobileDebugProperties(cancellationToken);
        }
    }
}
