/*
 * Time program repository keyed by gateway ID. GetOrDefault takes an optional weekly plan, which
 * is null when omitted.
 */
using QuanoLin.Common.TimeProg;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface ITimeProgRepository : IRepository<TimeProg>
    {
        void Remove(string gatewayId);

        TimeProg TryGet(string gatewayId);

        TimeProg Get(string gatewayId);

        TimeProg GetOrDefault(string gatewayId, WeeklyPlan weeklyPlan = null);
    }
}
