/*
 * Wraps another IRestMethod and checks internet reachability before every GET, POST or DELETE.
 * When the checker reports no connection, it throws InternetUnreachableException and does not
 * delegate. When the internet is reachable, the arguments go unchanged to the wrapped method and
 * its task is returned as is. The wrapper holds no state besides the two injected dependencies.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Infrastructure
{
    public class RestMethodDecorator<T>
        : IRestMethod<T>
    {
        private readonly IRestMethod<T>      m_restMethod;
        private readonly IConnectivityChecker m_connectivityChecker;

        /// <summary>
        /// Both dependencies are required, and the precondition checks reject null for either one.
        /// </summary>
        public RestMethodDecorator(IRestMethod<T> restMethod, IConnectivityChecker connectivityChecker)
        {
            Check.That<PreCondition>().WithId("150327173208").IsNotNull(restMethod)
                 .WithId("150327173319").IsNotNull(connectivityChecker);

            m_restMethod             = restMethod;
            m_connectivityChecker    = connectivityChecker;
        }

        public Task<ProxyResult<T>> ExecuteGetAsync
            (
            AuthToken         authToken,
            CancellationToken cancellationToken
            )
        {
            // This method is not async, so the throw happens before any task exists. Callers see
            // the exception at the call itself, not when they await.
            if (!m_connectivityChecker.IsInternetReachable())
            {
                throw new InternetUnreachableException();
            }

            return m_restMethod.ExecuteGetAsync(authToken, cancellationToken);
        }

        public Task<ProxyResult<T>> ExecutePostAsync<TBody>
            (
            AuthToken         authToken,
            TBody             body,
            CancellationToken cancellationToken
            )
        {
            // Same reachability gate as the GET path; the body is passed through untouched.
            if (!m_connectivityChecker.IsInternetReachable())
            {
                throw new InternetUnreachableException();
            }

            return m_restMethod.ExecutePostAsync(authToken, body, cancellationToken);
        }

        public Task<ProxyResult<T>> ExecuteDeleteAsync
            (
            AuthToken authToken,
            CancellationToken cancellationToken
            )
        {
            if (!m_connectivityChecker.IsInternetReachable())
            {
                throw new InternetUnreachableException();
            }

            return m_restMethod.ExecuteDeleteAsync(authToken, cancellationToken);
        }
    }
}
