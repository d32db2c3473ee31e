/*
 * Wraps another time-program proxy with a single token renewal and retry. Each call first goes to
 * the wrapped proxy. Only a MethodNotAllowed status triggers TryRenewAsync through
 * RenewalService._, followed by one repeat of the same call. Any other status is returned
 * unchanged, and so is the first result when renewal fails.
 */
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Infrastructure;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
  public class SlpTimeProgProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, ISlpTimeProgProxy
  {
    public SlpTimeProgProxyWithAuthTokenRenewal( ISlpTimeProgProxy slpTimeProgProxy )
    {
      // The wrapped proxy is required because every method forwards to it.
      Check.That().WithId( "181018122003" ).IsNotNull( slpTimeProgProxy );
      m_slpTimeProgProxy = slpTimeProgProxy;
    }

    public async Task<ProxyResult<BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO>> GetTimeProg(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
    {
      var retValue = await m_slpTimeProgProxy.GetTimeProg(authToken, gatewayId, cancellationToken);
      // Only MethodNotAllowed is treated as needing renewal; any other status, success or failure,
      // goes straight back to the caller.
      if (retValue.StatusCode != System.Net.HttpStatusCode.MethodNotAllowed)
      {
        return retValue;
      }

      // If renewal reports false, the original MethodNotAllowed result is returned. The retry
      // reuses the same authToken instance and runs once, so a second MethodNotAllowed is returned
      // without another renewal.
      if (await authToken.TryRenewAsync(RenewalService._, cancellationToken))
      {
        retValue = await m_slpTimeProgProxy.GetTimeProg(authToken, gatewayId, cancellationToken);
      }

      return retValue;
    }

    public async Task<ProxyResult<Null>> SetTimeProg(AuthToken authToken, string gatewayId, BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO packedWeeklyPlan, CancellationToken cancellationToken)
    {
      var retValue = await m_slpTimeProgProxy.SetTimeProg(authToken, gatewayId, packedWeeklyPlan, cancellationToken);
      if (retValue.StatusCode != System.Net.HttpStatusCode.MethodNotAllowed)
      {
        return retValue;
      }

      // This is the same single renewal and retry as GetTimeProg, with the same packedWeeklyPlan
      // posted again.
      if (await authToken.TryRenewAsync(RenewalService._, cancellationToken))
      {
        retValue = await m_slpTimeProgProxy.SetTimeProg(authToken, gatewayId, packedWeeklyPlan, cancellationToken);
      }

      return retValue;
    }

    private readonly ISlpTimeProgProxy m_slpTimeProgProxy;
  }
}
