/*
 * Wraps another repository and keeps an in-memory cache, keyed by primary key, of the entities
 * read through it, with hooks that let a derived class keep extra indexes in step. On a hit, reads
 * return CloneMe() of the cached entity; on a miss, they load from the decorated repository and
 * cache the result. Writes and removals evict the affected entries and then delegate, so the next
 * read reloads stored data. Each public operation except DownCast and the Database getter locks
 * the decorated repository's Database object, so caches sharing that object serialize with one
 * another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite;

namespace QuanoLin.Mobile.Repositories.RepoCache
{
    /// <summary>
    /// Partial implementation of the decorator design pattern, used as the basis for a repository call caching system.
    /// </summary>
    public abstract class RepositoryCacheBase<TEntity> : InjectableBase, IRepository<TEntity> where TEntity : class, IEntity, ICloneable, new()
    {
        #region Events to be implemented by derived classes

        /// <summary>
        /// Performs a single Add, to the derived class's primary cache
        /// </summary>
        /// <param name="entity"></param>
        protected abstract void _DoAddToCache(TEntity entity);

        /// <summary>
        /// Performs a single Remove, from the derived class's primary cache
        /// </summary>
        /// <param name="entity"></param>
        protected abstract void _DoRemoveFromCache(TEntity entity);

        #endregion

        #region Fields

        /// <summary>
        /// Object decorated by this cache object.
        /// </summary>
        protected readonly IRepository<TEntity> m_decoratedObj;

        /// <summary>
        /// Database
        /// </summary>
        protected readonly IDatabase m_database;

        /// <summary>
        /// Cache of items by their primary key.
        /// </summary>
        protected readonly Dictionary<Object, TEntity> m_dictionary = new Dictionary<Object, TEntity>();

        #endregion

        #region Construction

        protected RepositoryCacheBase(IRepository<TEntity> decoratedObj)
        {
            m_decoratedObj = decoratedObj;
            // The database object doubles as the lock for every cached operation.
            m_database = decoratedObj.Database;
        }

        #endregion

        #region Implementation of IRepository<TEntity>

        public bool TryUpdate(object primaryKey, Action<TEntity> action)
        {
            lock (m_database)
            {
                // The cache entry is evicted only when the decorated update reports success, and
                // it is never patched with the action, so the next read reloads the updated
                // entity.
                var result = m_decoratedObj.TryUpdate(primaryKey, action);
                if (result)
                {
                    var cachedValue = m_dictionary.GetValueOrDefault(primaryKey, Null.OfType<TEntity>);
                    _RemoveFromCache(cachedValue);
                }

                return result;
            }
        }

        public virtual void AddOrUpdate(TEntity entity)
        {
            lock (m_database)
            {
                // Eviction happens before the write, using the keys of the entity passed in, so a
                // later read fetches the stored version.
                _RemoveFromCache(entity);
                m_decoratedObj.AddOrUpdate(entity);
            }
        }

        public virtual bool Remove(TEntity entity)
        {
            lock (m_database)
            {
                _RemoveFromCache(entity);
                return m_decoratedObj.Remove(entity);
            }
        }

        public virtual void RemoveWhere(Func<TEntity, bool> predicate)
        {
            lock (m_database)
            {
                // ToArray snapshots the matches first, because _RemoveFromCache removes from
                // m_dictionary and changing a Dictionary during enumeration throws. Only cached
                // entities are evicted here; the decorated repository applies the predicate to
                // everything it stores.
                m_dictionary.Values.Where(predicate).ToArray().Each(_RemoveFromCache);
                m_decoratedObj.RemoveWhere(predicate);
            }
        }

        public virtual IList<TEntity> All()
        {
            // All bypasses the cache: results are neither read from it nor added to it.
            lock (m_database)
                return m_decoratedObj.All();
        }

        public virtual TEntity TryGet(object primaryKey)
        {
            lock (m_database)
            {
                var result = m_dictionary.GetValueOrDefault(primaryKey, Null.OfType<TEntity>);
                if (result != null)
                    return result.CloneMe();

                result = m_decoratedObj.TryGet(primaryKey);
                _AddToCache(result);

                // Both the hit path and the miss path return CloneMe() of the entity rather than
                // the instance kept in the cache.
                return result != null ? result.CloneMe() : null;
            }
        }

        public TEntity Get(object primaryKey)
        {
            lock (m_database)
            {
                var result = m_dictionary.GetValueOrDefault(primaryKey, Null.OfType<TEntity>);
                if (result != null)
                    return result.CloneMe();

                result = m_decoratedObj.Get(primaryKey);
                _AddToCache(result);

                return result.CloneMe();
            }
        }

        public IDatabase Database { get { return m_database; } }

        public TRepo DownCast<TRepo>() where TRepo : IRepository<TEntity>
        {
            // Casting through object lets the compiler accept the conversion to the type
            // parameter; an InvalidCastException occurs at run time if this object does not
            // implement TRepo.
            return (TRepo) (object) this;
        }

        #region Implementation of IRepository

        public void RemoveAll()
        {
            lock (m_database)
            {
                // Each entry goes through _RemoveFromCache so that derived indexes such as a
                // serial map are cleared too; the snapshot avoids modifying the dictionary while
                // enumerating it.
                m_dictionary.Values.ToArray().Each(_RemoveFromCache);
                m_dictionary.Clear();
                m_decoratedObj.RemoveAll();
            }
        }

        #endregion

        #endregion

        #region Supporting methods

        /// <summary>
        /// Adds an entity to the repository cache.
        /// </summary>
        protected void _AddToCache(TEntity entity)
        {
            if (entity == null)
                return;
            // The indexer overwrites any entry with the same primary key, so re-adding an entity
            // does not throw.
            m_dictionary[entity.PrimaryKey] = entity;
            _SafeAddToCache(entity);
        }

        /// <summary>
        /// Removes an entity from the repository cache.
        /// </summary>
        private void _RemoveFromCache(TEntity entity)
        {
            if (entity == null)
                return;
            m_dictionary.Remove(entity.PrimaryKey);
            _SafeRemoveFromCache(entity);
        }

        protected void _SafeAddToCache(TEntity entity)
        {
            if(entity != null)
                _DoAddToCache(entity);
        }

        protected void _SafeRemoveFromCache(TEntity entity)
        {
            if(entity != null)
                _DoRemoveFromCache(entity);
        }

        #endregion
    }
}
