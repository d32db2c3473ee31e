/*
 * Stores one PlantData entry per gateway, keyed by gateway ID, and wraps the generic remove and
 * lookups in typed gateway-ID methods.
 */
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    internal class PlantDataRepository : RepositoryBase<PlantData, PlantDataRecord>, IPlantDataRepository
    {
        internal PlantDataRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock) : base(database, sqlObjMapper, clock) { }

        #region IPlantDataRepository

        public bool Remove(string gatewayId)
        {
            Check.That<PreCondition>().WithId("710201001809").IsNotNullOrEmpty(gatewayId);

            lock (m_database)
            {
                // base.Remove deletes by PrimaryKey only, so only GatewayId is filled in. It
                // returns false, and raises no event, if nothing was deleted.
                return base.Remove(new PlantData { GatewayId = gatewayId });
            }
        }

        public PlantData TryGet(string gatewayId)
        {
            return base.TryGet(gatewayId);
        }

        public PlantData Get(string gatewayId)
        {
            return base.Get(gatewayId);
        }

        #endregion
    }
}
