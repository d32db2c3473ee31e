/*
 * Provides a key/value map for concurrent use by handing every operation to a
 * ConcurrentDictionary. Lookups, adds, removes and overwrites first check that the key is not
 * null. Get reports a missing key as an empty Option rather than throwing. The factory stores a
 * concurrency level and capacity once, then builds maps of any key and value types with those
 * settings.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UtilsLite.Diagnostics;

namespace UtilsLite.Collections
{
/// <summary>
/// thin wrapper over ConcurrentDictionary
/// </summary>
public class ConcurrentMap<TKey, TValue> : IConcurrentMap<TKey, TValue>
{
    readonly ConcurrentDictionary<TKey, TValue> m_dict;

    /// <summary>
    /// concurrencyLevel and capacity are just estimates for initial capacity
    /// </summary>
    /// <param name="concurrencyLevel"></param>
    /// <param name="capacity"></param>
    public ConcurrentMap(int concurrencyLevel, int capacity)
    {
        m_dict = new ConcurrentDictionary<TKey, TValue>(concurrencyLevel, capacity);
    }

    public Option<TValue> Get(TKey key)
    {
        Check.That<PreCondition>().WithId("180315181340").IsNotNull(key);
        TValue val;
        if (m_dict.TryGetValue(key, out val))
            return Option<TValue>.Some(val);
        else
            return Option<TValue>.None;
    }

    /// <summary>
    /// Returns false and keeps the stored value when the key already exists; unlike AddOrUpdate it
    /// never overwrites.
    /// </summary>
    public bool TryAdd(TKey key, TValue value)
    {
        Check.That<PreCondition>().WithId("180315181353").IsNotNull(key);
        return m_dict.TryAdd(key, value);
    }

    public void Clear()
    {
        m_dict.Clear();
    }

    public bool TryRemove(TKey key)
    {
        Check.That<PreCondition>().WithId("191216141538").IsNotNull(key);
        //TryRemove removes and returns value that was found by key
        TValue val;
        // The removed value is discarded; callers only learn whether a key was found and removed.
        return m_dict.TryRemove(key, out val);
    }

    public void AddOrUpdate(TKey key, TValue value)
    {
        Check.That<PreCondition>().WithId("191216183615").IsNotNull(key);
        // The indexer setter inserts a missing key or replaces an existing value, so the last
        // concurrent writer wins.
        m_dict[key] = value; //just override anyway
    }

    #region IEnumerable<...>
    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        // Enumeration takes no lock, so entries added or removed meanwhile may or may not appear.
        return m_dict.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
    #endregion
}

public class ConcurrentMapFactory : IConcurrentMapFactory
{
    readonly int m_concurrencyLevel;
    readonly int m_capacity;

    public ConcurrentMapFactory(int concurrencyLevel, int initialCapacity)
    {
        m_concurrencyLevel = concurrencyLevel;
        m_capacity = initialCapacity;
    }

    public IConcurrentMap<TKey, TValue> Create<TKey, TValue>()
    {
        return new ConcurrentMap<TKey, TValue>(m_concurrencyLevel, m_capacity);
    }
}
}
