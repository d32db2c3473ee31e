/*
 * Defines the row of the DailyProgs table, holding one DailyPlan string per GatewayId primary key.
 */
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("DailyProgs")]
public class DailyProgRecord:DbRecordBase
{
[PrimaryKey]
public string GatewayId { get; set; }
public string DailyPlan { get; set; }
}
}
