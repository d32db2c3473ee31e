/*
 * Builds the account-related REST requests for the mobile client. Each method validates its
 * arguments through Check, forms a relative v2/accounts URI, gets a typed request from the
 * inherited Factory, and returns the task from a GET or POST on it. Login is the only call sent
 * with AuthToken.None. Every other method requires a token whose Authenticated flag is true, so
 * callers must hold an authenticated token first. Results come back wrapped in ProxyResult, with
 * Null as the type where no typed result is expected.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Infrastructure;
using QuanoLin.Mobile.Communications.Infrastructure.Extensions;
using UtilsLite;
using UtilsLite.Diagnostics;
using BrineNex.Common.Communications.Models.Devices;


namespace QuanoLin.Mobile.Communications.Proxies
{
    public class AccountProxy : ProxyBase, IAccountProxy
    {
        public Task<ProxyResult<LoginResultDTO_V2>> Login(string usr, string pwd, bool secure, bool impersonate, CancellationToken cancellationToken)
        {
            // Both credentials must be non-empty. The caller decides whether the request is
            // secure, unlike the account read and update calls, which pass secure: true.
            Check.That().WithId("710201001357").IsNotNullOrEmpty(usr)
                         .WithId("710201001358").IsNotNullOrEmpty(pwd);

            var requestUri = "v2/accounts/login";
            var proxyRequest = Factory.Create<LoginResultDTO_V2>(requestUri, secure);
            var request = new LoginRequestDTO { UserName = usr, Password = pwd, Impersonate = impersonate, NotTrack = true };

            // No token exists before login, so the post carries AuthToken.None and the credentials
            // travel in the LoginRequestDTO body.
            return proxyRequest.ExecutePostAsync(AuthToken.None, request, cancellationToken);
        }


        public Task<ProxyResult<AccountDTO>> GetMyAccount(AuthToken authToken, CancellationToken cancellationToken)
        {
            // The null check on authToken comes first in the chain because the next check reads
            // authToken.Authenticated.
            Check.That().WithId("150724123521").IsNotNull(authToken)
                         .WithId("150724123548").IsTrue(authToken.Authenticated);

            // This is the same URI as UpdateMyAccount; only the HTTP verb separates reading the
            // account (GET) from writing it (POST).
            var requestUri = "v2/accounts/my";
            var proxyRequest = Factory.Create<AccountDTO>(requestUri, secure: true);

            return proxyRequest.ExecuteGetAsync(authToken, cancellationToken);
        }


        public Task<ProxyResult<Null>> UpdateMyAccount(AuthToken authToken, AccountDTO account, CancellationToken cancellationToken)
        {
            Check.That().WithId("150724123521").IsNotNull(authToken)
                         .WithId("150724123548").IsTrue(authToken.Authenticated)
                         .WithId("150724124023").IsNotNull(account);

            var requestUri = "v2/accounts/my";
            var proxyRequest = Factory.Create<Null>(requestUri, secure: true);

            // The whole AccountDTO is posted as the body, and Null as the result type marks that
            // no typed result is expected back.
            return proxyRequest.ExecutePostAsync(authToken, account, cancellationToken);
        }

        public Task<ProxyResult<Null>> AcceptGdprTermsAndConds(AuthToken authToken, CancellationToken cancellationToken)
        {
            Check.That().WithId("180604130340").IsNotNull(authToken)
                         .WithId("180604130350").IsTrue(authToken.Authenticated);

            var requestUri = "v2/accounts/acceptGdprTermsAndConds";
            var proxyRequest = Factory.Create<Null>(requestUri);

            // The endpoint takes no payload, so an empty string is posted as the body.
            return proxyRequest.ExecutePostAsync(authToken, string.Empty, cancellationToken);
        }


        public Task<ProxyResult<Null>> NewMobileAppUserSession(AuthToken authToken, NewMobileAppUserSessionDTO session, CancellationToken cancellationToken)
        {
            Check.That().WithId("200121140536").IsNotNull(authToken)
                         .WithId("200121140542").IsTrue(authToken.Authenticated);

            var requestUri = "v2/accounts/newMobileAppUserSession";
            var request = Factory.Create<Null>(requestUri);

            // The session DTO goes in the POST body under the caller's authenticated token.
            return request.ExecutePostAsync(authToken, session, cancellationToken);
        }
    }
}
