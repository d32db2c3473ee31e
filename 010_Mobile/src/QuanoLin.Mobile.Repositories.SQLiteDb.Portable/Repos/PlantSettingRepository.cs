/*
 * Stores plant settings, one per gateway ID and setting ID, under a composite key from
 * PlantSetting.MakeKey. Each public method first checks that the gateway ID is not null or empty
 * and, where a setting ID is given, that it is a defined enum value. Removal and lookup then go
 * through the generic base by key, while Where queries the table by gateway.
 */
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    internal class PlantSettingRepository : RepositoryBase<PlantSetting, PlantSettingRecord>, IPlantSettingRepository
    {
        internal PlantSettingRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock) : base(database, sqlObjMapper, clock) { }

        #region IPlantSettingRepository

        public bool Remove(string gatewayId, ePlantSettingId settingId)
        {
            Check.That<PreCondition>().WithId("170616145533").IsNotNullOrEmpty(gatewayId)
                 .WithId("170616145652").IsTrue(EnumUtils.IsValid(settingId));

            lock (m_database)
            {
                // base.Remove deletes by the entity's PrimaryKey, so only the two fields that
                // identify a setting are set. It returns false if no row matched.
                return base.Remove(new PlantSetting { GatewayId = gatewayId, SettingId = settingId });
            }
        }

        public void RemoveWhere(string gatewayId)
        {
            Check.That<PreCondition>().WithId("170616145646").IsNotNullOrEmpty(gatewayId);

            lock (m_database)
            {
                // The base RemoveWhere loads all settings, filters in memory and removes each
                // match, raising a removed event for each.
                RemoveWhere(x => x.GatewayId == gatewayId);
            }
        }

        public PlantSetting TryGet(string gatewayId, ePlantSettingId settingId)
        {
            Check.That<PreCondition>().WithId("170616150018").IsNotNullOrEmpty(gatewayId)
                 .WithId("170616150021").IsTrue(EnumUtils.IsValid(settingId));

            // The key passed here must equal the PrimaryKey the stored setting was saved under, so
            // both go through MakeKey.
            return TryGet(PlantSetting.MakeKey(gatewayId, settingId));
        }

        public PlantSetting Get(string gatewayId, ePlantSettingId settingId)
        {
            Check.That<PreCondition>().WithId("170616145959").IsNotNullOrEmpty(gatewayId)
                 .WithId("170616150002").IsTrue(EnumUtils.IsValid(settingId));

            return base.Get(PlantSetting.MakeKey(gatewayId, settingId));
        }

        public IList<PlantSetting> Where(string gatewayId)
        {
            Check.That<PreCondition>().WithId("170616145724").IsNotNullOrEmpty(gatewayId);

            lock (m_database)
            {
                // The gateway filter runs in the query. AsEnumerable switches to in-memory work
                // before the mapping step.
                return m_database.Connection.Query<PlantSettingRecord>()
                                 .Where(rec => rec.GatewayId == gatewayId)
                                 .AsEnumerable()
                                 .Select(x => m_sqlObjMapper.Map<PlantSettingRecord, PlantSetting>(x, new PlantSetting()))
                                 .ToArray();
            }
        }

        #endregion
    }
}
