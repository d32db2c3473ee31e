/*
 * Wraps another IAccountProxy and, for each call that takes an AuthToken, retries once after
 * renewing the token when the first response has status 405 MethodNotAllowed. Login takes no token
 * and is passed straight through. Renewal goes through RenewalService from the base class and
 * rewrites the caller's AuthToken object, so both the retry and the caller's later calls send the
 * new value. If renewal fails, or the retry also returns 405, the last response is returned as it
 * is, and no further attempt is made.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class AccountProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, IAccountProxy
    {
        private readonly IAccountProxy m_accountProxy;

        public AccountProxyWithAuthTokenRenewal(IAccountProxy accountProxy)
        {
            Check.That<PreCondition>().WithId("151028104300").IsNotNull(accountProxy);
            m_accountProxy = accountProxy;
        }

        public Task<ProxyResult<LoginResultDTO_V2>> Login(string usr, string pwd, bool ssl, bool impersonate, CancellationToken cancellationToken) => m_accountProxy.Login(usr, pwd, ssl, impersonate, cancellationToken);

        public async Task<ProxyResult<AccountDTO>> GetMyAccount(AuthToken authToken, CancellationToken cancellationToken)
        {
            ProxyResult<AccountDTO> value = await m_accountProxy.GetMyAccount(authToken, cancellationToken);
            // Only 405 starts a renewal; any other status, including 401, is returned straight
            // from the first call.
            if (value.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                var isTokenRenewed = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                // The retry reuses the same authToken instance, which TryRenewAsync has just
                // updated in place with the new value.
                if (isTokenRenewed)    
                    value = await m_accountProxy.GetMyAccount(authToken, cancellationToken);
            }

            return value;
        }

        public async Task<ProxyResult<Null>> UpdateMyAccount(AuthToken authToken, AccountDTO account, CancellationToken cancellationToken)
        {
            ProxyResult<Null> value = await m_accountProxy.UpdateMyAccount(authToken, account, cancellationToken);
            if (value.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                // Same renew-and-retry-once pattern as GetMyAccount; the same account object is
                // sent again unchanged on the retry.
                var isTokenRenewed = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (isTokenRenewed)    
                    value = await m_accountProxy.UpdateMyAccount(authToken, account, cancellationToken);
            }

            return value;
        }

        public async Task<ProxyResult<Null>> AcceptGdprTermsAndConds(AuthToken authToken, CancellationToken cancellationToken)
        {
            ProxyResult<Null> value = await m_accountProxy.AcceptGdprTermsAndConds(authToken, cancellationToken);
            if (value.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                var isTokenRenewed = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (isTokenRenewed)    
                    value = await m_accountProxy.AcceptGdprTermsAndConds(authToken, cancellationToken);
            }

            return value;
        }

        public async Task<ProxyResult<Null>> NewMobileAppUserSession(AuthToken authToken, NewMobileAppUserSessionDTO session, CancellationToken cancellationToken)
        {
            ProxyResult<Null> value = await m_accountProxy.NewMobileAppUserSession(authToken, session, cancellationToken);
            if (value.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                // As above, the session object is sent a second time only when renewal succeeds.
                var isTokenRenewed = await authToken.TryRenewAsync(RenewalService, cancellationToken);
                if (isTokenRenewed)    
                    value = await m_accountProxy.NewMobileAppUserSession(authToken, session, cancellationToken);
            }

            return value;
        }
    }
}
