/*
 * Stores one MedPlantData entry per gateway, keyed by gateway ID, and wraps the generic remove and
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
    internal class MedPlantDataRepository : RepositoryBase<MedPlantData, MedPlantDataRecord>, IMedPlantDataRepository
    {
        internal MedPlantDataRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock) : base(database, sqlObjMapper, clock) { }

        #region IMedPlantDataRepository

        public bool Remove(string gatewayId)
        {
            Check.That<PreCondition>().WithId("170710184626").IsNotNullOrEmpty(gatewayId);

            lock (m_database)
            {
                // base.Remove deletes by the entity's PrimaryKey alone, so a throwaway entity with
                // only GatewayId set is enough. It returns false when no row existed.
                return base.Remove(new MedPlantData { GatewayId = gatewayId });
            }
        }

        public MedPlantData TryGet(string gatewayId)
        {
            return base.TryGet(gatewayId);
        }

        public MedPlantData Get(string gatewayId)
        {
            return base.Get(gatewayId);
        }

        #endregion
    }
}
