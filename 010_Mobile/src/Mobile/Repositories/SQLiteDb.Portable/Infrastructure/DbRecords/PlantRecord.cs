/*
 * Defines the row of the Plants table, one per GatewayId. It holds the gateway serial, name and
 * owner, a location spread over Location_ prefixed columns, and notification switches. It also
 * holds the UTC offset, heat-pump and water-heater type and model, electricity cost with its
 * currency, and communication status.
 */
using QuanoLin.Mobile.Entities;
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("Plants")]
public class PlantRecord:DbRecordBase
{
[PrimaryKey]
public string GatewayId { get; set; }
public string GatewaySerial { get; set; }
public string Name { get; set; }
public string Owner { get; set; }
/// <summary>
/// This flag sits beside the Location_ columns because their numeric ones are non-nullable and
/// cannot themselves mark a missing location.
/// </summary>
public bool LocationSpecified { get; set; }
public string Location_CountryCode { get; set; }
public string Location_Address { get; set; }
public string Location_CityName { get; set; }
public long Location_CityId { get; set; }
public string Location_Admin1Name { get; set; }
public long Location_Admin1Id { get; set; }
public string Location_Admin2Name { get; set; }
public long Location_Admin2Id { get; set; }
public string Location_PostalCode { get; set; }
public double Location_Latitude { get; set; }
public double Location_Longitude { get; set; }
public bool NotifyOnErrors { get; set; }
public bool NotifyOnReadyShowers { get; set; }
public bool NotifyOnCondensateTankFull { get; set; }
public int UtcOffset { get; set; }
public bool IsHpSystem { get; set; }
public eWheType WheType { get; set; }
/// <summary>
/// This is nullable, like WheModelType, so the column accepts NULL when no cost is set.
/// </summary>
public double? ElectricityCost { get; set; }
public eCurrency Currency { get; set; }
public int? WheModelType { get; set; }
public bool IsOffline48H { get; set; }
public eGwCommunicationState CommunicationState { get; set; }
}
}
