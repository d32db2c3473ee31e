/*
 * Contract for listing the bus errors of a gateway, with a culture argument. It can also reset one
 * fault, chosen by its index and multiplicity. Both calls need an auth token and a gateway id.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IBusErrorProxy
    {
        Task<ProxyResult<List<BusErrorDTO>>> All
            (
            AuthToken authToken,
            string gatewayId,
            CultureInfo systemCulture,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Null>> Reset
            (
            AuthToken authToken,
            string gatewayId,
            int faultIndex,
            byte multiplicity,
            CancellationToken cancellationToken
            );
    }
}
