/*
 * Defines the row of the SePlantData table, one per GatewayId. It holds the on flag, the
 * requested, boost-requested, processed and water temperatures, the mode, the antilegionella and
 * heat-request flags, and the available showers.
 */
using QuanoLin.Mobile.Entities;
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("SePlantData")]
public class SePlantDataRecord:DbRecordBase
{
[PrimaryKey]
public string GatewayId { get; set; }
public bool On { get; set; }
public decimal RequestedTemperature { get; set; }
public decimal BoostRequestedTemperature { get; set; }
public decimal WaterTemperature { get; set; }
public eSePlantMode Mode { get; set; }
public decimal ProcessedRequestedTemperature { get; set; }
public bool AntilegionellaRunning { get; set; }
public bool HeatRequest { get; set; }
public int AvailableShowers { get; set; }
}
}
