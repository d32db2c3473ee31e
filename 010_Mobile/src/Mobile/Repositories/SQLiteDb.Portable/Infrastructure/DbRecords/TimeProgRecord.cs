/*
 * Defines the row of the TimeProgs table, holding one WeeklyPlan string per GatewayId primary key.
 */
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("TimeProgs")]
public class TimeProgRecord:DbRecordBase
{
[PrimaryKey]
public string GatewayId { get; set; }
public string WeeklyPlan { get; set; }
}
}
