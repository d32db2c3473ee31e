using System.Collections.Generic;

namespace UtilsLite.Collections
{
    /// <summary>
    /// A map of keys to values, safe for concurrent use when its factory says so (see <see cref="IConcurrentMapFactory"/>).
    /// </summary>
    public interface IConcurrentMap<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        Option<TValue> Get(TKey key);

        /// <summary>Adds the value unless the key is there; returns whether it was added.</summary>
        bool TryAdd(TKey key, TValue value);

        void Clear();

        void AddOrUpdate(TKey key, TValue value);
    }
}
