/*
 * Wraps a real bus error proxy so the app can run without a backend: outside demo mode every call
 * goes to the wrapped proxy unchanged, while in demo mode each call returns a canned successful
 * result with status 200 after the inherited Delay. The demo listing holds one fixed blocking
 * fault only when the most recent login's user name counts as an error user, and otherwise it is
 * empty.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

using BrineNex.Common.Communications;
using BrineNex.Common.Communications.Models;

using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;

using UtilsLite;
using UtilsLite.Diagnostics;

#endregion


namespace QuanoLin.Mobile.Demo
{
    public class BusErrorProxyDemo : ProxyDemoBase, IBusErrorProxy
    {
        private readonly IBusErrorProxy m_busErrorProxy;



        public BusErrorProxyDemo(IBusErrorProxy busErrorProxy)
        {
            // Rejecting null here lets the forwarding paths call the wrapped proxy without checks.
            Check.That<PreCondition>().WithId("150903165410").IsNotNull(busErrorProxy);

            m_busErrorProxy = busErrorProxy;
        }


        public async Task<ProxyResult<List<BusErrorDTO>>> All(AuthToken authToken, string gatewayId, CultureInfo systemCulture, CancellationToken cancellationToken)
        {
            if (!AppState._.DemoMode)
            {
                return await m_busErrorProxy.All(authToken, gatewayId, systemCulture, cancellationToken);
            }

            List<BusErrorDTO> result = new List<BusErrorDTO>();

            Login login = Database._.Logins.TryGetMostRecent();
            // With no stored login, an empty user name is checked instead.
            string userName = login != null ? login.UserName : string.Empty;

            if(Environment._.IsErrorUser(userName))
            {
                BusErrorDTO busError = new BusErrorDTO()
                {
                    ErrorDescription = "Overheat",
                    FaultCode = "101",
                    FaultIndex = 0,
                    Multiplicity = 0,
                    GatewayId = Environment._.GatewayId,
                    Priority = 2,
                    UtcTimestamp = Clock._.UtcNow.Date.AddHours(8),
                    IsBlocking = true,
                    IsResettable = false
                };

                result.Add(busError);
            }

            // If the token is cancelled during the wait, the call throws instead of returning the
            // list.
            await Task.Delay(Delay, cancellationToken);
            return new ProxyResult<List<BusErrorDTO>>(success: true, statusCode: 200, result: result);
        }

        public async Task<ProxyResult<Null>> Reset(AuthToken authToken, string gatewayId, int faultIndex, byte multiplicity, CancellationToken cancellationToken)
        {
            if (!AppState._.DemoMode)
            {
                return await m_busErrorProxy.Reset(authToken, gatewayId, faultIndex, multiplicity, cancellationToken);
            }

            // In demo mode every argument is ignored and the reset always reports success.
            await Task.Delay(Delay, cancellationToken);
            return new ProxyResult<Null>(success: true, statusCode: 200, result: Null.Instance);
        }
    }
}
