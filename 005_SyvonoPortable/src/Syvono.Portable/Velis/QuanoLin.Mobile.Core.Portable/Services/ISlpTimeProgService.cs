/*
 * Declares reading and writing the Slp time program for one gateway, with cache policy and
 * cancellation. It also declares a synchronous check that takes the pre-heating state and an
 * optional comfort temperature.
 */
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Entities;
using BrineNex.Common.TimeProg;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Services
{
  public interface ISlpTimeProgService
  {
    Task<IResultInfo<SlpTimeProg>> GetTimeProg(AuthToken authToken, string gatewayId, ICacheExpirationPolicy policy, CancellationToken cancellationToken);
    Task<IResultInfo<Null>> SetTimeProg(AuthToken authToken, string gatewayId, WeeklyPlan weeklyPlan, CancellationToken cancellationToken);
    /// <summary>
    /// comfortTemp is nullable, so callers may pass no temperature.
    /// </summary>
    bool AnySliceTooCloseTogether(SlpTimeProg timeProg, bool preHeatingOn, decimal? comfortTemp);
  }
}
