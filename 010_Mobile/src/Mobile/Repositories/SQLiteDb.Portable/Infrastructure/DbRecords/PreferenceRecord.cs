/*
 * Defines the row of the Preferences table, keyed by Id, holding the NeverShowMeteringDisclaimer
 * flag.
 */
using SQLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
[Table("Preferences")]
public class PreferenceRecord : DbRecordBase
{
[PrimaryKey]
public string Id { get; set; }
public bool NeverShowMeteringDisclaimer { get; set; }
}
}
