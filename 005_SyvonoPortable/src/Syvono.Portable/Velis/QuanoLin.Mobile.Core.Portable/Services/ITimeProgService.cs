/*
 * Declares reading and writing the time program for one gateway, with cache policy and
 * cancellation, plus a synchronous check on the program's setpoints.
 */
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Entities;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Services
{
  public interface ITimeProgService
  {
    Task<IResultInfo<TimeProg>> GetTimeProg(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken);
    /// <summary>
    /// The write takes a WeeklyPlan resolved through this file's using directives, not the TimeProg
    /// read above.
    /// </summary>
    Task<IResultInfo<Null>> SetTimeProg(AuthToken authToken, string gatewayId, WeeklyPlan weeklyPlan, CancellationToken cancellationToken);
    bool AnySetpointTooCloseTogether(TimeProg timeProg);
  }
}
