/*
 * Wraps a repository in a caching repository chosen by entity type. The static constructor fills a
 * map from entity type to factory delegate, and the Cache extension looks up the factory for
 * TEntity, casts it back to its typed form and calls it with the given repository.
 */
using System;
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.RepoCache;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure
{
    internal static class RepoCacheHelper
    {
        private static readonly Dictionary<Type, Delegate> ms_factoryMap;

        static RepoCacheHelper()
        {
            ms_factoryMap = new Dictionary<Type, Delegate>();

            // Centralized to maintain easily.
            _Add<Plant>(x => new PlantRepositoryCache(x));
            _Add<Login>(x => new LoginRepositoryCache(x));
        }

        private static void _Add<TEntity>(Func<IRepository<TEntity>, IRepository<TEntity>> factory) where TEntity : class, IEntity, new()
        {
            ms_factoryMap.Add(typeof(TEntity), factory);
        }

        internal static IRepository<TEntity> Cache<TEntity>(this IRepository<TEntity> repo) where TEntity : class, IEntity, new()
        {
            // An entity type with no registered factory makes the indexer throw
            // KeyNotFoundException.
            return ((Func<IRepository<TEntity>, IRepository<TEntity>>)ms_factoryMap[typeof(TEntity)]).Invoke(repo);
        }
    }
}
