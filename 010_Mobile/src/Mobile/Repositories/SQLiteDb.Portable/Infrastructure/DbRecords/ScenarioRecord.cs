/*
 * Defines the row of the Scenarios table, keyed by Name, with a WeeklyPlan string, a UserDefined
 * flag and an integer Hash.
 */
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("Scenarios")]
public class ScenarioRecord:DbRecordBase
{
[PrimaryKey]
public string Name { get; set; }
public string WeeklyPlan { get; set; }
public bool UserDefined { get; set; }
public int Hash { get; set; }
}
}
