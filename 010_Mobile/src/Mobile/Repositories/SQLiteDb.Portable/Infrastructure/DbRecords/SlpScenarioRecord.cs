/*
 * Has the same columns as ScenarioRecord but maps to the separate SlpScenarios table, keyed by
 * Name.
 */
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("SlpScenarios")]
public class SlpScenarioRecord: DbRecordBase
{
[PrimaryKey]
public string Name { get; set; }
public string WeeklyPlan { get; set; }
public bool UserDefined { get; set; }
public int Hash { get; set; }
}
}
