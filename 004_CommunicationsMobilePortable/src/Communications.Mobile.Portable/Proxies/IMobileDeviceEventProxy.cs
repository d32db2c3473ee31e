/*
 * Contract that reports one mobile device event DTO for an authenticated caller; a successful call
 * returns a ProxyResult of Null.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IMobileDeviceEventProxy
    {
        Task<ProxyResult<Null>> NotifyEvent(
            AuthToken authToken,
            MobileDeviceEventDTO request,
            CancellationToken cancellationToken);
    }
}
