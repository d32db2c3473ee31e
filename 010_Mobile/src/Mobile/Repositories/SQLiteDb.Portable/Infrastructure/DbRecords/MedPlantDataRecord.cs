/*
 * Defines the row of the MedPlantData table, one per GatewayId. It caches the on flag, the
 * requested, processed and water temperatures, the mode, the antilegionella, heat-request, eco and
 * power-option flags, the remaining time and the available showers.
 */
using QuanoLin.Mobile.Entities;
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("MedPlantData")]
public class MedPlantDataRecord: DbRecordBase
{
[PrimaryKey]
public string GatewayId { get; set; }
public bool On { get; set; }
public decimal RequestedTemperature { get; set; }
public decimal WaterTemperature { get; set; }
public eMedPlantMode Mode { get; set; }
public decimal ProcessedRequestedTemperature { get; set; }
public bool AntilegionellaRunning { get; set; }
public bool HeatRequest { get; set; }
public int RemainingTime { get; set; }
public bool EcoActive { get; set; }
public int AvailableShowers { get; set; }
public bool PowerOptionOn { get; set; }
}
}
