/*
 * Hands out IConcurrentMap instances backed by a plain Dictionary with no locking. The factory
 * keeps one capacity, and each Create call builds a new, independent Map presized with it. Map
 * passes every operation straight to its dictionary and turns missing keys into Option.None.
 */
using System.Collections;
using System.Collections.Generic;

namespace UtilsLite.Collections
{
/// <summary>
/// use it when u R 100% sure that always only 1 thread (i.e. "ui thread") accesses the map
/// </summary>
public class NotThreadSafeMapFactory : IConcurrentMapFactory
{
    readonly int m_capacity;

    /// <param name="capacity">just initial cpacity estimate</param>
    public NotThreadSafeMapFactory(int capacity)
    {
        m_capacity = capacity;
    }

    public IConcurrentMap<TKey, TValue> Create<TKey, TValue>()
    {
        return new Map<TKey, TValue>(m_capacity);
    }

    public class Map<TKey, TValue> : IConcurrentMap<TKey, TValue>
    {
        readonly Dictionary<TKey, TValue> m_dict;

        public Map(int capacity)
        {
            // Capacity only presizes the dictionary and does not cap it; a negative value makes
            // this constructor throw.
            m_dict = new Dictionary<TKey, TValue>(capacity);
        }

        #region IEnumerable<...>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Changing the map while enumerating it makes the dictionary enumerator throw.
            return m_dict.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
        public Option<TValue> Get(TKey key)
        {
            TValue value;
            if (m_dict.TryGetValue(key, out value) == false)
                return Option<TValue>.None;
            else
                return value;
        }

        public bool TryAdd(TKey key, TValue value)
        {
            // An existing key is overwritten rather than rejected, so a duplicate still returns
            // true.
            m_dict[key] = value;
            return true; //always true
        }

        public void Clear()
        {
            m_dict.Clear();
        }

        public bool TryRemove(TKey key)
        {
            // Returns false when the key was absent.
            return m_dict.Remove(key);
        }

        public void AddOrUpdate(TKey key, TValue value)
        {
            m_dict[key] = value;
        }
    }
}
}
