/*
 * Declares the report calls for one gateway: fetching kWh sequences filtered by a set of energy
 * usages, and a report reset.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using BrineNex.Common.Communications.Models;

using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IReportProxy
    {
        Task<ProxyResult<List<SequenceDTO>>> ConsKwhSequences(AuthToken authToken, string gatewayId, IEnumerable<eEnergyUsageDTO> usages, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> Reset(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
    }
}
