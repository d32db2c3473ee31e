/*
 * Declares reading and writing a gateway's weekly time program as one packed plan. Its
 * PackedWeeklyPlanDTO resolves through the Models and Remote.TimeProg namespaces.
 */
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Remote.TimeProg;
using System.Threading.Tasks;
using System.Threading;

using UtilsLite;
namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface ISlpTimeProgProxy
    {
        Task<ProxyResult<PackedWeeklyPlanDTO>> GetTimeProg(AuthToken authToken, string gatewayId, CancellationToken cancellationToken);
        Task<ProxyResult<Null>> SetTimeProg(AuthToken authToken, string gatewayId, PackedWeeklyPlanDTO packedWeeklyPlan, CancellationToken cancellationToken);

    }
}
