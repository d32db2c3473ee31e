/*
 * SlpScenario repository keyed by name, with standard and user-defined lists and a search by
 * weekly plan; it uses the BrineNex WeeklyPlan type.
 */
using System.Collections.Generic;
using BrineNex.Common.TimeProg;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface ISlpScenarioRepository : IRepository<SlpScenario>
    {
        bool Remove(string name);

        SlpScenario TryGet(string name);

        SlpScenario Get(string name);

        IList<SlpScenario> Standard();

        IList<SlpScenario> UserDefined();

        IList<SlpScenario> Matching(WeeklyPlan weeklyPlan);
    }
}
