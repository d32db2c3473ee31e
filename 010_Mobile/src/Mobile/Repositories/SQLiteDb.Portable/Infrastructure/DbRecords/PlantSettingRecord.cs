/*
 * Defines the row of the PlantSettings table, keyed by Key, storing a decimal Value for one
 * ePlantSettingId of a GatewayId.
 */
using QuanoLin.Mobile.Entities;
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("PlantSettings")]
public class PlantSettingRecord: DbRecordBase
{
[PrimaryKey]
public string Key { get; set; }
public string GatewayId { get; set; }
public ePlantSettingId SettingId { get; set; }
public decimal Value { get; set; }
}
}
