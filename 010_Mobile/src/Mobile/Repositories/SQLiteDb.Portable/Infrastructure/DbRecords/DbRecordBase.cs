/*
 * Gives each derived record table a LastUpdate column through inheritance.
 */
using System;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords
{
public class DbRecordBase
{
public DateTime LastUpdate { get; set; }
}
}
