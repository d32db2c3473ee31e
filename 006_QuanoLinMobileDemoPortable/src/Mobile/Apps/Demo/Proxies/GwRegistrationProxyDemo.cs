/*
 * Wraps a real gateway registration proxy: outside demo mode, Register forwards the call to it
 * unchanged; in demo mode, it waits the shared delay and returns a fabricated success. The wrapped
 * proxy is required at construction, and the demo flag is read from the injected application state
 * on every call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Demo
{
    public class GwRegistrationProxyDemo : ProxyDemoBase, IGwRegistrationProxy
    {
        #region private fields

        private readonly IGwRegistrationProxy m_gwRegistrationProxy;

        #endregion

        public GwRegistrationProxyDemo(IGwRegistrationProxy gwRegistrationProxy)
        {
            Check.That<PreCondition>()
                .WithId("150709131009")
                .IsNotNull(gwRegistrationProxy);

            m_gwRegistrationProxy = gwRegistrationProxy;
        }

        public async Task<ProxyResult<Null>> Register(AuthToken authToken, GwRegistrationRequestDTO request, string appId, CancellationToken cancellationToken)
        {
            // The flag is checked on each call, so a change to demo mode affects the next
            // registration.
            if (!AppState._.DemoMode)
                return await m_gwRegistrationProxy.Register(authToken, request, appId, cancellationToken);

            // The delay observes the token, so cancelling during the wait throws instead of
            // returning the fake result.
            await Task.Delay(Delay, cancellationToken);

            // The fabricated result carries status 200 and the empty Null payload.
            return new ProxyResult<Null>(true, 200, Null.Instance);
        }
    }
}
