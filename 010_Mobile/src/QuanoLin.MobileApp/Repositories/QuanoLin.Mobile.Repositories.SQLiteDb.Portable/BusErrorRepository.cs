/*
 * Loads the bus errors stored for one gateway from SQLite and maps each record to a BusError
 * entity. The query and the mapping both run while holding the lock on m_database, and the result
 * is an array ordered so that the most pressing errors come first.
 */
namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using Entities;
    using Entities.Repos;
    using Infrastructure;
    using UtilsLite;
    using UtilsLite.Diagnostics;

    #endregion

    class BusErrorRepository : RepositoryBase<BusError, DbRecords.BusErrorRecord>, IBusErrorRepository
    {
        //
        // Constructor
        //

        internal BusErrorRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock)
                : base(database, sqlObjMapper, clock)
        { }

        //
        // IBusErrorRepository IMPLEMENTATION
        //

        public IList<BusError> Where(string gatewayId)
        {
            Check.That<PreCondition>().WithId("710201001807").IsNotNullOrEmpty(gatewayId);

            lock(m_database)
            {
                // Sorting is descending on IsBlocking, so blocking errors (true) come before
                // non-blocking ones. Then lower Priority values come first, and ties show the
                // newest timestamp first. For example, a blocking error with priority 3 still
                // comes before a non-blocking error with priority 1. ToArray runs the query while
                // the lock is held.
                var recs = m_database.Connection.Query<DbRecords.BusErrorRecord>()
                    .Where(rec => rec.GatewayId == gatewayId)
                    .OrderByDescending(rec => rec.IsBlocking)
                    .ThenBy(rec => rec.Priority)
                    .ThenByDescending(rec => rec.UtcTimestampAsInt64).ToArray();

                // Each record is mapped into a fresh BusError, so callers never share entity
                // instances between calls.
                return recs
                    .Select(err => m_sqlObjMapper.Map(err, new BusError()))
                    .ToArray();
            }
        }
    }
}
