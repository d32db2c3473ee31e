/*
 * Stores plants keyed by gateway ID. Removing a plant also removes that gateway's plant data, time
 * programs and bus errors through the same database. A missing plant raises MissingPlantException
 * rather than the base postcondition failure. Blank names are saved as null.
 */
using System.Linq;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    internal class PlantRepository : RepositoryBase<Plant, PlantRecord>, IPlantRepository
    {
        internal PlantRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock) : base(database, sqlObjMapper, clock) { }

        public override bool Remove(Plant entity)
        {
            lock (m_database)
            {
                // The related removals run even if the plant row did not exist. The return value
                // reflects only the plant row, and everything happens under one lock.
                bool ret = base.Remove(entity);
                m_database.PlantData.Remove(entity.GatewayId);
                m_database.TimeProgs.Remove(entity.GatewayId);
                // Bus errors are removed one by one, so each raises its own removed event.
                m_database.BusErrors.Where(entity.GatewayId).Each(x => { m_database.BusErrors.Remove(x); });
                return ret;
            }
        }

        #region IPlantRepository

        public Plant TryGet(string gatewayId)
        {
            return base.TryGet(gatewayId);
        }

        public Plant Get(string gatewayId)
        {
            return Get((object)gatewayId);
        }

        public override Plant Get(object primaryKey)
        {
            Plant p = TryGet(primaryKey);
            // A null key would already fail TryGet's precondition, so the "<NULL>" fallback only
            // guards the message text.
            string gwId = primaryKey?.ToString() ?? "<NULL>";
            if (p == null)
                throw new MissingPlantException(gwId);
            return p;
        }

        public Plant TryGetBySerial(string gatewaySerial)
        {
            Check.That<PreCondition>().WithId("170424161445").IsNotNullOrEmpty(gatewaySerial, trim: true);
            // Loads every plant and compares serials in memory, ignoring case, against the trimmed
            // argument. For example, " ab12 " matches a stored "AB12".
            return All().FirstOrDefault(x => x.GatewaySerial.CaseInsensitiveEquals(gatewaySerial.Trim()));
        }

        #endregion

        protected override void _OnBeforeSaving(PlantRecord record, Plant entity)
        {
            base._OnBeforeSaving(record, entity);

            // A name of "" or "   " is stored as null, so blank and missing names look the same in
            // the database.
            if ((record.Name ?? string.Empty).Trim() == string.Empty) //make blank values null
                record.Name = null;
        }

        protected override object _DoGetPrimaryKey(PlantRecord record) => record.GatewayId;
    }
}
