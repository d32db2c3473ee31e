/*
 * Contract for one prepared REST endpoint that can be called as GET, as POST with a body of any
 * type, or as DELETE. Each call takes an auth token and a cancellation token. Each returns a task
 * of ProxyResult holding the success flag, the status code and the typed result.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;

namespace QuanoLin.Mobile.Communications.Infrastructure
{
    public interface IRestMethod<TResult>
    {
        Task<ProxyResult<TResult>> ExecuteGetAsync
            (
            AuthToken authToken,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<TResult>> ExecutePostAsync<TBody>
            (
            AuthToken         authToken,
            TBody             body,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<TResult>> ExecuteDeleteAsync
            (
            AuthToken authToken,
            CancellationToken cancellationToken
            );
    }
}
