/*
 * Extension methods for dictionaries: copying into a new Dictionary, wrapping as read-only,
 * looking up with a fallback value or factory, adding a value when the key is absent, and turning
 * null into an empty dictionary. Most methods first check their arguments with
 * Check.That<PreCondition>(), giving each check its own id. The methods share no state and need no
 * call order.
 */
namespace UtilsLite.Extensions
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Collections;
    using Diagnostics;

    public static class DictionaryEx
    {
        /// <summary>
        /// Copies the entries one by one into a new Dictionary sized to self.Count, which uses the
        /// default key comparer. Adding to the copy leaves self unchanged, but reference-type
        /// values are shared between the two.
        /// </summary>
        public static IDictionary<TKey, TValue> Clone<TKey, TValue>(this IDictionary<TKey, TValue> self)
        {
            Check.That<PreCondition>().WithId("150218085042").IsNotNull(self);
            var dic = new Dictionary<TKey, TValue>(self.Count);
            foreach (var keyValuePair in self)
            {
                dic.Add(keyValuePair.Key, keyValuePair.Value);
            }
            return dic;
        }

        /// <summary>
        /// ReadOnlyDictionary wraps self without copying it. Later changes to self show through the
        /// wrapper, and writes through the wrapper throw NotSupportedException.
        /// </summary>
        public static IDictionary<TKey, TValue> AsReadOnly<TKey, TValue>(this IDictionary<TKey, TValue> self)
        {
            Check.That<PreCondition>().WithId("150218085034").IsNotNull(self);
            return new ReadOnlyDictionary<TKey, TValue>(self);
        }

        // net10's CollectionExtensions.AsReadOnly(IDictionary) makes dictionary.AsReadOnly() ambiguous: this closer match settles it.
        public static IDictionary<TKey, TValue> AsReadOnly<TKey, TValue>(this Dictionary<TKey, TValue> self) => AsReadOnly((IDictionary<TKey, TValue>)self);

        /// <summary>
        /// defaultValue is returned only when the key is missing. A stored value equal to
        /// default(TValue) is still returned as found.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, TValue defaultValue)
        {
            Check.That<PreCondition>().WithId("150218084909").IsNotNull(self).WithId("150218084919").IsNotNull(key);
            TValue value;
            return self.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// The factory runs only on a miss, so a costly default is never built when the key exists.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, System.Func<TValue> defaultValueFactory)
        {
            Check.That<PreCondition>().WithId("160927134034").IsNotNull(self).WithId("160927134038").IsNotNull(key).WithId("160927134045").IsNotNull(defaultValueFactory);
            TValue value;
            return self.TryGetValue(key, out value) ? value : defaultValueFactory();
        }

        /// <summary>
        /// On a miss the factory's value is stored and returned. With an empty dictionary and a
        /// factory returning 1 for key "a", this stores a=1 and returns 1; the next call returns 1
        /// without calling the factory.
        /// </summary>
        public static TValue GetValueOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, System.Func<TValue> defaultValueFactory)
        {
            Check.That<PreCondition>().WithId("161115175124").IsNotNull(self).WithId("161115175128").IsNotNull(key).WithId("161115175132").IsNotNull(defaultValueFactory);
            TValue value;
            if (self.TryGetValue(key, out value))
                return value;
            value = defaultValueFactory();
            self.Add(key, value);
            return value;
        }

        public static TValue GetValueOrAdd<TKey, TValue>(this IConcurrentMap<TKey, TValue> self, TKey key, System.Func<TValue> defaultValueFactory)
        {
            Check.That<PreCondition>().WithId("180427125215").IsNotNull(self).WithId("180427125219").IsNotNull(key).WithId("180427125223").IsNotNull(defaultValueFactory);

            // IsDefined tells whether Get found the key.
            var value = self.Get(key);
            if (value.IsDefined) 
                return value.Value;
            var newValue = defaultValueFactory();
            // The result of TryAdd is not used: the factory's value is returned either way.
            self.TryAdd(key, newValue);
            return newValue;
        }

        /// <summary>
        /// Null gives null. An existing Dictionary is returned as the same instance, so changes to
        /// the result reach self; any other IDictionary is copied.
        /// </summary>
        public static Dictionary<TKey, TValue> AsDictionary<TKey, TValue>(this IDictionary<TKey, TValue> self)
        {
            if (self == null)
                return null;
            var dic = self as Dictionary<TKey, TValue>;
            if (dic != null)
                return dic;
            var result = new Dictionary<TKey, TValue>(self.Count);
            self.Each(x => result.Add(x.Key, x.Value));
            return result;
        }

        /// <summary>
        /// On an existing key nothing is written: with {a:1}, TryAdd(a, 2) returns false and a
        /// stays 1.
        /// </summary>
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, TValue value)
        {
            Check.That<PreCondition>().WithId("180423114320").IsNotNull(self);
            if (self.ContainsKey(key))
            {
                return false;
            }
            self[key] = value;
            return true;
        }
        /// <summary>
        /// Each null input gets its own new empty Dictionary, so adding to one result does not
        /// affect another.
        /// </summary>
        public static IDictionary<TKey, TValue> EmptyIfNull<TKey, TValue>(this IDictionary<TKey, TValue> self) => self ?? new Dictionary<TKey, TValue>();
    }
}
