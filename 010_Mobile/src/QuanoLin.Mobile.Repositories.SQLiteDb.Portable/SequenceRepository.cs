/*
 * Reads stored sequence rows for one gateway and returns them as Sequence entities, optionally
 * narrowed by period or by a set of kinds. Each overload first checks its arguments as
 * preconditions. It then queries the SequenceRecord table while holding the lock on the shared
 * database object. The rows are materialized and mapped through the object mapper into new
 * entities. Each result is an array, which is empty when nothing matches.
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
    internal class SequenceRepository : RepositoryBase<QuanoLin.Mobile.Entities.Sequence, QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SequenceRecord>, QuanoLin.Mobile.Entities.Repos.ISequenceRepository, QuanoLin.Mobile.Entities.Repos.IRepository<QuanoLin.Mobile.Entities.Sequence>
    {
        internal SequenceRepository(SqlDatabase database, QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure.ISqlObjMapper sqlObjMapper, UtilsLite.IClock clock) : base(database, sqlObjMapper, clock)
        {
        }

        /// <summary>
        /// Returns every sequence of the gateway, sorted by Period; gatewayId must not be null.
        /// </summary>
        public System.Collections.Generic.IList<QuanoLin.Mobile.Entities.Sequence> Where(string gatewayId)
        {
            UtilsLite.Diagnostics.Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("710201001157").IsNotNull<string>(gatewayId);
            System.Collections.Generic.IList<QuanoLin.Mobile.Entities.Sequence> result;
            // The query, materialization and mapping all run under the same lock that other code
            // takes on this database object, so the shared connection is not used concurrently
            // from here.
            lock (m_database)
            {
                // The inner ToArray runs the record query before any mapping, and the outer
                // ToArray maps every row before the lock is released.
                result = (from rec in (from rec in m_database.Connection.Query<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SequenceRecord>()
                    where rec.GatewayId == gatewayId
                    orderby rec.Period
                    select rec).ToArray()
                    select m_sqlObjMapper.Map<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SequenceRecord, QuanoLin.Mobile.Entities.Sequence>(rec, new QuanoLin.Mobile.Entities.Sequence())).ToArray();
            }
            return result;
        }

        /// <summary>
        /// Returns the gateway's sequences for one period, without sorting; period must be a
        /// defined eSequencePeriod value, so an undefined cast number fails the precondition.
        /// </summary>
        public System.Collections.Generic.IList<QuanoLin.Mobile.Entities.Sequence> Where(string gatewayId, QuanoLin.Mobile.Entities.eSequencePeriod period)
        {
            UtilsLite.Diagnostics.Check.That<UtilsLite.Diagnostics.PreCondition>()
                .WithId("150112130636").IsNotNull<string>(gatewayId)
                .WithId("150112130642").IsTrue(UtilsLite.EnumHelper<QuanoLin.Mobile.Entities.eSequencePeriod>.Contains(period));
            System.Collections.Generic.IList<QuanoLin.Mobile.Entities.Sequence> result;
            lock (m_database)
            {
                // Period is compared as int on both sides rather than as enum values.
                result = (from rec in (from rec in m_database.Connection.Query<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SequenceRecord>()
                    where rec.GatewayId == gatewayId && (int)(rec.Period) == (int)(period)
                    select rec).ToArray()
                    select m_sqlObjMapper.Map<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SequenceRecord, QuanoLin.Mobile.Entities.Sequence>(rec, new QuanoLin.Mobile.Entities.Sequence())).ToArray();
            }
            return result;
        }

        /// <summary>
        /// Returns the gateway's sequences whose Kind is in kinds; kinds must be non-null,
        /// non-empty, and made only of defined eSequenceKind values.
        /// </summary>
        public System.Collections.Generic.IList<QuanoLin.Mobile.Entities.Sequence> Where(string gatewayId, System.Collections.Generic.IEnumerable<QuanoLin.Mobile.Entities.eSequenceKind> kinds)
        {
            UtilsLite.Diagnostics.Check.That<UtilsLite.Diagnostics.PreCondition>()
                .WithId("150112130406").IsNotNull<string>(gatewayId)
                .WithId("150112130310").IsTrue(!UtilsLite.Extensions.EnumerableEx.IsNullOrEmpty<QuanoLin.Mobile.Entities.eSequenceKind>(kinds))
                .WithId("150112130740").IsTrue(System.Linq.Enumerable.All<QuanoLin.Mobile.Entities.eSequenceKind>(kinds, new System.Func<QuanoLin.Mobile.Entities.eSequenceKind, bool>(UtilsLite.EnumHelper<QuanoLin.Mobile.Entities.eSequenceKind>.Contains)));
            System.Collections.Generic.IList<QuanoLin.Mobile.Entities.Sequence> result;
            lock (m_database)
            {
                // Only the gateway filter is part of the record query; AsEnumerable moves the kind
                // test into memory, where each fetched row is checked against the caller's
                // collection.
                result = (from rec in (from rec in (from rec in m_database.Connection.Query<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SequenceRecord>()
                        where rec.GatewayId == gatewayId
                        select rec).AsEnumerable<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SequenceRecord>()
                    where (System.Linq.Enumerable.Any<QuanoLin.Mobile.Entities.eSequenceKind>(kinds, (System.Func<QuanoLin.Mobile.Entities.eSequenceKind, bool>) (x => rec.Kind == x)))
                    select rec).ToArray()
                    select m_sqlObjMapper.Map<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SequenceRecord, QuanoLin.Mobile.Entities.Sequence>(rec, new QuanoLin.Mobile.Entities.Sequence())).ToArray();
            }
            return result;
        }
    }
}
