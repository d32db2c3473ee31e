/*
 * Contract that registers a gateway from a request object plus an app id for an authenticated
 * caller; a successful call returns a ProxyResult of Null.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IGwRegistrationProxy
    {
        Task<ProxyResult<Null>> Register
            (
            AuthToken authToken,
            GwRegistrationRequestDTO request,
            string appId,
            CancellationToken cancellationToken
            );
    }
}
