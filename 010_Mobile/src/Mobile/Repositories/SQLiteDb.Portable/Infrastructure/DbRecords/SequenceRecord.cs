/*
 * Defines the row of the Sequences table, keyed by Key. It stores a GatewayId's series as
 * comma-separated Y values starting at FirstXValue, tagged with a period and a kind.
 */
using System;
using QuanoLin.Mobile.Entities;
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("Sequences")]
public class SequenceRecord : DbRecordBase
{
[PrimaryKey]
public string Key { get; set; }
public string GatewayId { get; set; }
public eSequencePeriod Period { get; set; }
public eSequenceKind Kind { get; set; }
public string YValuesAsCsv { get; set; }
public DateTime FirstXValue { get; set; }
}
}
