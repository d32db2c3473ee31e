/*
 * Defines the row of the FuncStepItems table, keyed by Key, so one GatewayId can own many X/Y
 * points, each tagged with an eFuncStepType.
 */
using QuanoLin.Mobile.Entities;
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("FuncStepItems")]
public class FuncStepItemRecord:DbRecordBase
{
[PrimaryKey]
public string Key { get; set; }
public string GatewayId { get; set; }
public eFuncStepType Type { get; set; }
public decimal X { get; set; }
public decimal Y { get; set; }
}
}
