/*
 * Contract for account operations. Login takes a user name and password and returns a login
 * result. Reading and updating the account, accepting the GDPR terms and starting a new mobile app
 * session each take an auth token. Calls that return no data give a ProxyResult of Null.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IAccountProxy
    {
        /// <summary>
        /// Login is the only method here without an auth token. The secure and impersonate flags
        /// are passed to it as plain booleans.
        /// </summary>
        Task<ProxyResult<LoginResultDTO_V2>> Login
            (
            string            usr,
            string            pwd,
            bool              secure,
            bool              impersonate,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<AccountDTO>> GetMyAccount
            (AuthToken authToken, CancellationToken cancellationToken);

        Task<ProxyResult<Null>> UpdateMyAccount
            (
            AuthToken authToken,
            AccountDTO account,
            CancellationToken cancellationToken
            );

		Task<ProxyResult<Null>> AcceptGdprTermsAndConds
			(AuthToken authToken, CancellationToken cancellationToken);

        Task<ProxyResult<Null>> NewMobileAppUserSession
            (
            AuthToken                 authToken,
            NewMobileAppUserSessionDTO session,
            CancellationToken         cancellationToken
            );
    }
}
