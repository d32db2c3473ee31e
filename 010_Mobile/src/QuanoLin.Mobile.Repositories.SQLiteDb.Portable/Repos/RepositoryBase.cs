/*
 * Generic SQLite repository that maps entities to records and back through the injected mapper. It
 * stamps each save with the clock and raises added, changed or removed events on the database.
 * Every read and write locks the database object. Since C# locks can be re-entered, derived
 * repositories can wrap base calls in their own lock. Subclasses hook into saving through
 * _OnBeforeSaving and must override _DoGetPrimaryKey before RemoveAll can work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    internal abstract class RepositoryBase<TEntity, TRecord> : DiagnosableObject, IRepository<TEntity>
        where TEntity : class, IEntity, new()
        where TRecord : Repositories.SQLiteDb.DbRecords.DbRecordBase, new()
    {
        protected readonly SqlDatabase m_database;
        protected readonly ISqlObjMapper m_sqlObjMapper;
        protected readonly IClock m_clock;

        protected RepositoryBase(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock)
        {
            Check.That<PreCondition>().WithId("710201001810").IsNotNull(database);
            Check.That<PreCondition>().WithId("710201001811").IsNotNull(sqlObjMapper);
            Check.That<PreCondition>().WithId("710201001812").IsNotNull(clock);

            m_database = database;
            m_sqlObjMapper = sqlObjMapper;
            m_clock = clock;
        }

        #region IRepository<TEntity>

        /// <summary>
        /// The read, the change and the save happen under one lock, so no other locked caller can
        /// write in between. If no entity is found, action is not called and false is returned.
        /// </summary>
        public bool TryUpdate(object primaryKey, Action<TEntity> action)
        {
            Check.That<PreCondition>().WithId("190125084941").IsNotNull(primaryKey)
                 .WithId("190125085024").IsNotNull(action);

            lock (m_database)
            {
                TEntity x = TryGet(primaryKey);
                if (x == null)
                    return false;
                action(x);
                AddOrUpdate(x);
                return true;
            }
        }
        
        public void AddOrUpdate(TEntity entity)
        {
            Check.That<PreCondition>().WithId("710201001813").IsNotNull(entity);
            // Validation runs before the lock, so an invalid entity fails before anything is
            // written.
            entity.Validate();

            bool isUpdate;
            lock (m_database)
            {
                TRecord record = m_sqlObjMapper.Map<TEntity, TRecord>(entity, new TRecord());
                // LastUpdate is cut to whole seconds. TryGetMostRecent-style queries order by this
                // value.
                record.LastUpdate = m_clock.UtcNow.RoundToSeconds();

                _OnBeforeSaving(record, entity);
                // Whether a row already exists under the entity's PrimaryKey decides between
                // insert and update, and also which event is raised.
                TRecord stored = m_database.Connection.Find<TRecord>(entity.PrimaryKey);
                isUpdate = stored != null;

                if (stored == null)
                    m_database.Connection.Insert(record);
                else
                    m_database.Connection.Update(record);
            }

            // Events are raised after the lock is released, so handlers run outside it.
            if (isUpdate)
                m_database.RaiseEntityChangedEvent(entity);
            else
                m_database.RaiseEntityAddedEvent(entity);
        }

        public virtual bool Remove(TEntity entity)
        {
            Check.That<PreCondition>().WithId("710201001814").IsNotNull(entity);
            Check.That<PreCondition>().WithId("710201001815").IsNotNull(entity.PrimaryKey);

            lock (m_database)
            {
                // Delete returns the number of rows deleted. A removed event is raised only when
                // at least one row went.
                bool ret = m_database.Connection.Delete<TRecord>(entity.PrimaryKey) > 0;
                if (ret)
                    m_database.RaiseEntityRemovedEvent(entity);
                return ret;
            }
        }

        public void RemoveWhere(Func<TEntity, bool> predicate)
        {
            Check.That<PreCondition>().WithId("161124165211").IsNotNull(predicate);

            lock (m_database)
            {
                // The predicate runs on mapped entities in memory. The matches are copied to an
                // array before any removal, and each Remove raises its own event.
                TEntity[] arr = All().Where(predicate).ToArray();
                arr.Each(x => { Remove(x); });
            }
        }

        public IList<TEntity> All()
        {
            lock (m_database)
            {
                // Records are read into an array before mapping, so the mapper works on in-memory
                // data.
                return m_database.Connection.All<TRecord>().AsArray()
                                 .Select(rec => m_sqlObjMapper.Map<TRecord, TEntity>(rec, new TEntity())).ToArray();
            }
        }

        public TEntity TryGet(object primaryKey)
        {
            Check.That<PreCondition>().WithId("710201001816").IsNotNull(primaryKey);

            lock (m_database)
            {
                TRecord rec = m_database.Connection.Find<TRecord>(primaryKey);
                if (rec == null)
                    return null;
                return m_sqlObjMapper.Map<TRecord, TEntity>(rec, new TEntity());
            }
        }

        public virtual TEntity Get(object primaryKey)
        {
            TEntity ret = TryGet(primaryKey);
            string entName = typeof(TEntity).GetSimpleName();
            string pkStr = primaryKey?.ToString() ?? "<NULL>";
            // If nothing is found, this fails with a message naming the entity type and the key,
            // for example a key "abc" appears as PK "abc".
            Check.That<PostCondition>().WithId("170217113755").IsNotNull(ret, "Cannot find a \"{0}\" entity with PK \"{1}\"".FormatMe(entName, pkStr));
            return ret;
        }

        public IDatabase Database => m_database;

        /// <summary>
        /// A plain cast, so it throws if this repository does not implement TRepo.
        /// </summary>
        public TRepo DownCast<TRepo>() where TRepo : IRepository<TEntity> => (TRepo)((object)this);

        #endregion

        protected virtual void _OnBeforeSaving(TRecord record, TEntity entity) { }

        public void RemoveAll()
        {
            lock (m_database)
            {
                // Rows are listed first, then deleted one by one by the key from _DoGetPrimaryKey.
                // Unlike Remove, no removed events are raised.
                foreach (TRecord rec in m_database.Connection.Query<TRecord>().ToArray())
                {
                    object pk = _DoGetPrimaryKey(rec);
                    m_database.Connection.Delete<TRecord>(pk);
                }
            }
        }

        /// <summary>
        /// The default throws, so RemoveAll fails on any repository that does not override this.
        /// </summary>
        protected virtual object _DoGetPrimaryKey(TRecord record)
        {
            throw new InvalidOperationException("_DoGetPrimaryKey must be implemented");
        }
    }
}
