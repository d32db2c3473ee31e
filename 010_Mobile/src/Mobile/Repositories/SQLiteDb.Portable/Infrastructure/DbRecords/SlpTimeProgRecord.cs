/*
 * Defines the row of the SlpTimeProgs table, holding one WeeklyPlan string per GatewayId primary
 * key.
 */
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("SlpTimeProgs")]
public class SlpTimeProgRecord:DbRecordBase
{
[PrimaryKey]
public string GatewayId { get; set; }
public string WeeklyPlan { get; set; }
}
}
