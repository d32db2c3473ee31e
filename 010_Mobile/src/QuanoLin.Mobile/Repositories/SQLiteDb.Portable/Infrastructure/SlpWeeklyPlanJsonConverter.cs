/*
 * Converts a weekly plan to and from JSON by way of a packed form. ToJsonString packs the plan and
 * then serializes it with the injected converter, while FromJsonString deserializes the packed
 * form and unpacks it.
 */
using BrineNex.Common.TimeProg;
using UtilsLite.Diagnostics;
using UtilsLite.Serialization;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure
{
    public class SlpWeeklyPlanJsonConverter
    {
        private readonly IJsonConverter m_jsonConverter;

        public SlpWeeklyPlanJsonConverter(IJsonConverter jsonConverter)
        {
            Check.That<PreCondition>().WithId("181022143115").IsNotNull(jsonConverter);
            m_jsonConverter = jsonConverter;
        }

        public string ToJsonString(WeeklyPlan plan)
        {
            Check.That<PreCondition>().WithId("181022143202").IsNotNull(plan);

            var pkd = PackedWeeklyPlan.FromWeeklyPlan(plan);

            return m_jsonConverter.ToJsonString(pkd);
        }

        public WeeklyPlan FromJsonString(string jsonString)
        {
            Check.That<PreCondition>().WithId("181022143207").IsNotNullOrEmpty(jsonString);

            // A null or empty string fails the precondition before any deserializing is attempted.
            return m_jsonConverter.FromJsonString<PackedWeeklyPlan>(jsonString).ToWeeklyPlan(null);
        }
    }
}
