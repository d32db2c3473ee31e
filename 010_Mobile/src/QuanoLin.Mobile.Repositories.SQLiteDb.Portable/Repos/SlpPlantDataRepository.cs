/*
 * Stores one SlpPlantData entry per gateway, keyed by gateway ID, and wraps the generic remove and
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
    internal class SlpPlantDataRepository : RepositoryBase<SlpPlantData, SlpPlantDataRecord>, ISlpPlantDataRepository
    {
        internal SlpPlantDataRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock) : base(database, sqlObjMapper, clock) { }

        #region ISlpPlantDataRepository

        public bool Remove(string gatewayId)
        {
            Check.That<PreCondition>().WithId("170614123708").IsNotNullOrEmpty(gatewayId);

            lock (m_database)
            {
                // base.Remove deletes by PrimaryKey alone, so only GatewayId is set on the
                // throwaway entity. It returns false, and raises no event, if no row existed.
                return base.Remove(new SlpPlantData { GatewayId = gatewayId });
            }
        }

        public SlpPlantData TryGet(string gatewayId)
        {
            return base.TryGet(gatewayId);
        }

        public SlpPlantData Get(string gatewayId)
        {
            return base.Get(gatewayId);
        }

        #endregion
    }
}
