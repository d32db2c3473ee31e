/*
 * Scenario repository keyed by name, with standard and user-defined lists and a search for
 * scenarios matching a weekly plan.
 */
using System.Collections.Generic;
using QuanoLin.Common.TimeProg;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IScenarioRepository : IRepository<Scenario>
    {
        bool Remove(string name);

        Scenario TryGet(string name);

        Scenario Get(string name);

        IList<Scenario> Standard();

        IList<Scenario> UserDefined();

        IList<Scenario> Matching(WeeklyPlan weeklyPlan);
    }
}
