/*
 * Declares the same get and set pair as ISlpTimeProgProxy, but its PackedWeeklyPlanDTO resolves
 * through the Velis namespaces. The two plan types should not be assumed to be interchangeable.
 */
using System.Threading;
using System.Threading.Tasks;

using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using BrineNex.Common.Communications.Models.Velis.TimeProg;

using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface ITimeProgProxy
    {
        Task<ProxyResult<PackedWeeklyPlanDTO>> GetTimeProg(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetTimeProg(AuthToken authToken, string gatewayId, PackedWeeklyPlanDTO packedWeeklyPlan, CancellationToken cancellationToken);
    }
}
