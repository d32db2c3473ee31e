namespace UtilsLite.Collections
{
    /// <summary>
    /// Creates the maps of a library (the JSON registries), thread-safe or not as the application chooses.
    /// </summary>
    public interface IConcurrentMapFactory
    {
        IConcurrentMap<TKey, TValue> Create<TKey, TValue>();
    }
}
