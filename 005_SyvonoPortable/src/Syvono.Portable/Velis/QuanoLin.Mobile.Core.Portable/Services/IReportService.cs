/*
 * Declares a cached read of kWh consumption sequences, judged by an expiry policy, and a
 * cancellable reset for one gateway.
 */
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Services
{
  public interface IReportService
  {
    Task<IResultInfo<IList<Sequence>>> ConsKwhSequences(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken);
    Task<IResultInfo<Null>> Reset(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
  }
}
