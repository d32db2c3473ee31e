/*
 * Caches Plant entities in front of another Plant repository and adds lookup by gateway serial
 * beside the base class's primary-key cache. On a miss, each read falls through to the decorated
 * repository and caches what it returns. The base class calls the two overrides, so the serial map
 * changes along with the primary-key map.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite.Extensions;
using UtilsLite;

namespace QuanoLin.Mobile.Repositories.RepoCache
{
    public class PlantRepositoryCache : RepositoryCacheBase<Plant>, IPlantRepository
    {
        #region Fields

        /// <summary>
        /// Cached plants keyed by GatewaySerial; entries are added and removed only through the
        /// overrides below, which run under the database lock.
        /// </summary>
        private readonly Dictionary<string, Plant> m_serialMap = new Dictionary<string, Plant>();

        #endregion

        #region Implementation of PlantRepositoryCache

        public PlantRepositoryCache(IRepository<Plant> plantRepository)
            : base(plantRepository)
        { }

        /// <summary>
        /// Convenience conversion of M_decoratedObj to Plant repository
        /// </summary>
        private IPlantRepository _DecoratedObj  { get { return (IPlantRepository) m_decoratedObj; } }

        #region Implementation of IPlantRepository

        public Plant TryGet(string gatewayId)
        {
            // Casting to object selects the base overload instead of recursing into this one; the
            // nested lock on the same object is reentrant.
            lock (m_database)
                return base.TryGet(gatewayId as object);
        }

        public Plant Get(string gatewayId)
        {
            lock (m_database)
                return base.Get(gatewayId as object);
        }

        public Plant TryGetBySerial(string gatewaySerial)
        {
            lock (m_database)
            {
                var result = m_serialMap.GetValueOrDefault(gatewaySerial, Null.OfType<Plant>);
                if(result != null)
                    return result.CloneMe();

                result = _DecoratedObj.TryGetBySerial(gatewaySerial);
                // _AddToCache ignores a null result, so misses are not cached and the next call
                // asks the decorated repository again.
                _AddToCache(result);
                return result != null ? result.CloneMe() : null;
            }
        }

        #endregion

        #region Overrides of RepositoryCacheBase<Plant>

        protected override void _DoAddToCache(Plant entity)
        {
            m_serialMap[entity.GatewaySerial] = entity;
        }

        protected override void _DoRemoveFromCache(Plant entity)
        {
            m_serialMap.Remove(entity.GatewaySerial);
        }

        #endregion

        #endregion
    }
}
