/*
 * Wraps a real account proxy and, on every call, checks a global demo-mode flag to decide whether
 * to forward the call to it or answer with a canned successful result. In demo mode, login,
 * account lookup and account update first wait for Delay, honoring cancellation. The
 * terms-acceptance and session calls answer at once. Every demo answer is a ProxyResult marked
 * successful with status 200, carrying either fixed sample account data or the Null instance.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite.Diagnostics;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;

namespace QuanoLin.Mobile.Demo
{
    /// <summary>
    /// Demo version of the IAccountProxy.
    /// </summary>
    public class AccountProxyDemo : ProxyDemoBase, IAccountProxy
    {
        /// <summary>
        /// Receives every call while demo mode is off; it is set once, in the constructor.
        /// </summary>
        private readonly IAccountProxy m_accountProxy;

        /// <remarks>
        /// <para>This is fairly evil, but we can suppress "suggestion" level issues in Resharper ...</para>
        /// <list type="bullet">
        ///     <item>Dependence Injection capable constructor (yup)</item>
        ///     <item>NEVER instantiate an object that performs IO in a constructor (yup)</item>
        /// </list>
        /// </remarks>
        public AccountProxyDemo(IAccountProxy accountProxy)
        {
            // Precondition, tagged with this id, that a proxy was supplied, so the forwarding
            // branches have a target.
            Check
                .That<PreCondition>()
                .WithId("710201001632")
                .IsNotNull(accountProxy);

            m_accountProxy = accountProxy;
        }


        public async Task<ProxyResult<LoginResultDTO_V2>> Login(string usr, string pwd, bool ssl, bool impersonate, CancellationToken cancellationToken)
        {
            // The flag is read on each call, so switching demo mode takes effect on the next call
            // without rebuilding this object.
            if (!AppState._.DemoMode)
            {
                return await m_accountProxy.Login(usr, pwd, ssl, impersonate, cancellationToken);
            }
            else
            {
                // Simulates latency; a cancelled token makes Task.Delay throw
                // OperationCanceledException, so no sample result is returned.
                await Task.Delay(Delay, cancellationToken);
            }

            // In demo mode the credentials and the ssl and impersonate flags are ignored: any
            // input yields this same token and account.
            var rv = new LoginResultDTO_V2()
            {
                AuthToken = "authTokenDemo",
                Account = new AccountDTO
                {
                    FirstName = "Giulia",
                    LastName = "Verdi",                    
                    MobilePhone = "333 1234567890",
                    SecondaryEmail = "giulia.verdi@mail.example",
                    Phone = "02 1234567890"
                }
            };

            // Success with status 200 lets callers follow their normal success path.
            return new ProxyResult<LoginResultDTO_V2>(true, 200, rv);
        }

        public async Task<ProxyResult<AccountDTO>> GetMyAccount(AuthToken authToken, CancellationToken cancellationToken)
        {
            if (!AppState._.DemoMode)
            {
                return await m_accountProxy.GetMyAccount(authToken, cancellationToken);
            }
            else
            {
                await Task.Delay(Delay, cancellationToken);
            }

            // Same values as the account embedded in the demo login result.
            var rv = new AccountDTO
            {
                FirstName = "Giulia",
                LastName = "Verdi",               
                MobilePhone = "333 1234567890",
                SecondaryEmail = "giulia.verdi@mail.example",
                Phone = "02 1234567890"                    
            };

            return new ProxyResult<AccountDTO>(true, 200, rv);
        }

        /// <summary>
        /// In demo mode the submitted account is discarded, so a later GetMyAccount still returns
        /// the sample values.
        /// </summary>
        public async Task<ProxyResult<UtilsLite.Null>> UpdateMyAccount(AuthToken authToken, AccountDTO account, CancellationToken cancellationToken)
        {
            if (!AppState._.DemoMode)
            {
                return await m_accountProxy.UpdateMyAccount(authToken, account, cancellationToken);
            }
            else
            {
                await Task.Delay(Delay, cancellationToken);
            }            

            return new ProxyResult<UtilsLite.Null>(true, 200, UtilsLite.Null.Instance);
        }

        public async Task<ProxyResult<UtilsLite.Null>> AcceptGdprTermsAndConds(AuthToken authToken, CancellationToken cancellationToken)
        {
            // Unlike the methods above, demo mode returns immediately, without Delay, and never
            // consults the cancellation token.
            if (!AppState._.DemoMode)
                return await m_accountProxy.AcceptGdprTermsAndConds(authToken, cancellationToken);

            return new ProxyResult<UtilsLite.Null>(true, 200, UtilsLite.Null.Instance);
        }        
        
        public async Task<ProxyResult<UtilsLite.Null>> NewMobileAppUserSession(AuthToken authToken, NewMobileAppUserSessionDTO session, CancellationToken cancellationToken)
        {
            // Same pattern: the session data is ignored in demo mode.
            if (!AppState._.DemoMode)
                return await m_accountProxy.NewMobileAppUserSession(authToken, session, cancellationToken);

            return new ProxyResult<UtilsLite.Null>(true, 200, UtilsLite.Null.Instance);
        }       
    }
}
