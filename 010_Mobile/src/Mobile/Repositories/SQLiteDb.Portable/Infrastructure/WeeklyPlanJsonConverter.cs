/*
 * Converts a WeeklyPlan to and from JSON text by going through PackedWeeklyPlan, and leaves the
 * actual serialization to the injected IJsonConverter.
 */
using QuanoLin.Common.TimeProg;
using UtilsLite.Diagnostics;
using UtilsLite.Serialization;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure
{
public class WeeklyPlanJsonConverter
{
private readonly IJsonConverter m_jsonConverter;

public WeeklyPlanJsonConverter(IJsonConverter jsonConverter)
{
Check.That<PreCondition>().WithId("710201001829").IsNotNull(jsonConverter);
m_jsonConverter = jsonConverter;
}

public string ToJsonString(WeeklyPlan plan)
{
Check.That<PreCondition>().WithId("710201001830").IsNotNull(plan);

// The plan is packed first, so the JSON has the PackedWeeklyPlan shape; FromJsonString must read
// back that same shape.
PackedWeeklyPlan plannerValuesPlainWeeklyPlan = PackedWeeklyPlan.FromWeeklyPlan(plan);
return m_jsonConverter.ToJsonString(plannerValuesPlainWeeklyPlan);
}

public WeeklyPlan FromJsonString(string jsonString)
{
Check.That<PreCondition>().WithId("710201001831").IsNotNullOrEmpty(jsonString);
// A null or empty string fails the precondition before parsing. Otherwise the text is read as the
// packed form and expanded with ToWeeklyPlan(null).
return m_jsonConverter
.FromJsonString<PackedWeeklyPlan>(jsonString)
.ToWeeklyPlan(null);
}
}
}
