/*
 * Defines the row of the SlpPlantData table, one per GatewayId. It holds the on flag, comfort,
 * reduced, processed and water temperatures, plant and operative modes, the boost flag and the
 * heat-pump state.
 */
using System;
using QuanoLin.Mobile.Entities;
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("SlpPlantData")]
public class SlpPlantDataRecord: DbRecordBase
{
[PrimaryKey]
public string GatewayId { get; set; }
public bool On { get; set; }
public decimal ComfortTemperature { get; set; }
public decimal ReducedTemperature { get; set; }
public decimal ProcessedRequestedTemperature { get; set; }
public decimal WaterTemperature { get; set; }
public eSlpPlantMode PlantMode { get; set; }
public eSlpOperativeMode OperativeMode { get; set; }
public bool BoostOn { get; set; }
/// <summary>
/// This is nullable, so NULL is stored when no holiday end is set.
/// </summary>
public DateTime? HolidayUntil { get; set; }
public eSlpHpState HpState { get; set; }
}
}
