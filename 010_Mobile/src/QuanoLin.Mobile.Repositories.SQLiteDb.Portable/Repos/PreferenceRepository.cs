/*
 * Holds preferences in one row keyed "Default". GetDefault returns a new, unsaved Preference when
 * that row is missing, so changes persist only after an AddOrUpdate.
 */
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using UtilsLite;

namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    internal class PreferenceRepository : RepositoryBase<Preference, PreferenceRecord>, IPreferenceRepository
    {
        internal PreferenceRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock) : base(database, sqlObjMapper, clock) { }

        #region IPreferenceRepository

        public Preference GetDefault()
        {
            return TryGet("Default") ?? new Preference();
        }

        #endregion
    }
}
