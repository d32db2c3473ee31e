/*
 * Defines the row of the PlantData table, one per GatewayId. It holds shower counts (available,
 * requested, processed and both maximums), water temperature, mode, state, remaining time and the
 * P1 time and shower values.
 */
using QuanoLin.Mobile.Entities;
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("PlantData")]
public class PlantDataRecord: DbRecordBase
{
[PrimaryKey]
public string GatewayId { get; set; }
public bool On { get; set; }
public bool EcoActive { get; set; }
public int AvailableShowers { get; set; }
public int RequestedShowers { get; set; }
public int MaxRequestableShowers { get; set; }
public int MaxAvailableShowers { get; set; }
public decimal WaterTemperature { get; set; }
public eVelisPlantMode Mode { get; set; }
public eVelisPlantState State { get; set; }
public int TimeP1 { get; set; }
public int ShowersP1 { get; set; }
public int RemainingTime { get; set; }
public int ProcessedRequestedShowers { get; set; }
}
}
