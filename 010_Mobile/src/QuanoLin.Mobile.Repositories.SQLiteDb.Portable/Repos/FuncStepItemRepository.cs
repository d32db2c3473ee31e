/*
 * Stores function step items in SQLite and lets callers list or delete them by gateway ID, on top
 * of the generic repository base. Both methods lock the database object, and C# locks can be
 * re-entered, so the base calls they make can take the same lock again.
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
    internal class FuncStepItemRepository : RepositoryBase<FuncStepItem, FuncStepItemRecord>, IFuncStepItemRepository
    {
        internal FuncStepItemRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock) : base(database, sqlObjMapper, clock) { }

        public void RemoveWhere(string gatewayId)
        {
            Check.That<PreCondition>().WithId("710201001809").IsNotNullOrEmpty(gatewayId);

            lock (m_database)
            {
                // The base RemoveWhere loads every item, filters in memory, then removes matches
                // one at a time, so each removal raises its own removed event.
                RemoveWhere(x => x.GatewayId == gatewayId);
            }
        }

        #region IFuncStepItemRepository

        public IList<FuncStepItem> Where(string gatewayId)
        {
            lock (m_database)
            {
                // The first ToArray runs the filtered query before mapping, so the mapper only
                // ever works on records already in memory.
                return m_database.Connection
                                 .Query<FuncStepItemRecord>()
                                 .Where(rec => rec.GatewayId == gatewayId)
                                 .ToArray()
                                 .Select(x => m_sqlObjMapper.Map<FuncStepItemRecord, FuncStepItem>(x, new FuncStepItem()))
                                 .ToArray();
            }
        }

        #endregion
    }
}
