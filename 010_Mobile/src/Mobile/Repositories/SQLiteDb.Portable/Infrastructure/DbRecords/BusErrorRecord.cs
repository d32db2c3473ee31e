/*
 * Defines the sqlite-net row of the BusErrors table. The primary key is the string Key rather than
 * GatewayId, so many error rows can share one GatewayId.
 */
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("BusErrors")]
public class BusErrorRecord:DbRecordBase
{
[PrimaryKey]
public string Key { get; set; }
public string GatewayId { get; set; }
/// <summary>
/// The timestamp is stored as a plain 64-bit integer column rather than as a DateTime.
/// </summary>
public long UtcTimestampAsInt64 { get; set; }
public int FaultIndex { get; set; }
public int Multiplicity { get; set; }
public string FaultCode { get; set; }
public int Priority { get; set; }
public string ErrorDescription { get; set; }
public bool IsResettable { get; set; }
public bool IsBlocking { get; set; }
}
}
