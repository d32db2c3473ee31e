/*
 * Generic per-entity repository: keyed get, update, add-or-update, removal and listing.
 */
using System;
using System.Collections.Generic;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IRepository<TEntity> where TEntity : class, IEntity, new()
    {
        bool TryUpdate(object primaryKey, Action<TEntity> action);

        void AddOrUpdate(TEntity entity);

        bool Remove(TEntity entity);

        void RemoveWhere(Func<TEntity, bool> predicate);

        IList<TEntity> All();

        TEntity TryGet(object primaryKey);

        TEntity Get(object primaryKey);

        IDatabase Database { get; }

        /// <summary>
        /// Casts to a more specific repository interface for the same entity type, such as
        /// IPlantRepository for Plant.
        /// </summary>
        TRepo DownCast<TRepo>() where TRepo : IRepository<TEntity>;

        void RemoveAll();
    }
}
