/*
 * Parses a JSON object into a typed Dictionary through the shared registered parser, and builds
 * parsers for key and value types known only at runtime. DictionaryParserFactory.Create makes a
 * DictionaryParser<TKey, TValue> by reflection and returns it as the non-generic
 * IDictionaryParser, whose members forward to the typed Parse. Instances are cached per key and
 * value type pair once MapFactory is set; until then each call builds a new parser.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UtilsLite.Extensions;

namespace JsonGen
{
    public class DictionaryParser<TKey, TValue> : IDictionaryParser
    {
        /// <summary>
        /// The caller's reader is used as given and left open.
        /// </summary>
        public Dictionary<TKey, TValue> Parse(JsonTextReader reader)
        {
            return JsonParserRegistry.Parser.ParseDictionary<TKey, TValue>(reader);
        }

        public Dictionary<TKey, TValue> Parse(string json)
        {
            // Input that the IsNullOrBlank check rejects returns null instead of an empty
            // dictionary.
            if (json.IsNullOrBlank(true))
                return null;

            using (var reader = new JsonTextReader(new System.IO.StringReader(json)))
            {
                return JsonParserRegistry.Parser.ParseDictionary<TKey, TValue>(reader);
            }
        }

        IDictionary IDictionaryParser.Parse(JsonTextReader reader)
        {
            return Parse(reader);
        }

        IDictionary IDictionaryParser.Parse(string json)
        {
            return Parse(json);
        }
    }

    public static class DictionaryParserFactory
    {
        public static readonly UtilsLite.SettableOnce<UtilsLite.Collections.IConcurrentMapFactory>
            MapFactory = new UtilsLite.SettableOnce<UtilsLite.Collections.IConcurrentMapFactory>();

        public static IDictionaryParser Create(System.Type keyType, System.Type valType)
        {
            UtilsLite.Diagnostics.Check
                     .That<UtilsLite.Diagnostics.PreCondition>()
                     .WithId("191126210755")
                     .IsNotNull(valType)
                     .WithId("191126205858")
                     .IsNotNull(keyType);

            // The local copy keeps the null check and the lookup on the same map even if
            // MapFactory is set meanwhile.
            var map = ms_map;

            if (map != null)
            {
                // System.Tuple compares its components for equality, so a (string, int) pair built
                // again on a later call finds the same cached entry.
                var key = System.Tuple.Create(keyType, valType);
                var get = map.Get(key);

                if (get.IsDefined)
                {
                    return get.Value;
                }
                else
                {
                    var obj = _CreateInstance(keyType, valType);
                    map.TryAdd(key, obj);
                    // The fresh instance is returned whatever TryAdd reports.
                    return obj;
                }
            }
            else
            {
                return _CreateInstance(keyType, valType);
            }
        }

        private static IDictionaryParser _CreateInstance(System.Type keyType, System.Type valType)
        {
            // For keyType string and valType int this yields DictionaryParser<string, int>.
            var gen = typeof(DictionaryParser<,>).MakeGenericType(keyType, valType);
            return (IDictionaryParser)System.Activator.CreateInstance(gen);
        }

        private static UtilsLite.Collections.IConcurrentMap<System.Tuple<System.Type, System.Type>, IDictionaryParser> ms_map;

        static DictionaryParserFactory()
        {
            // The handler swaps in a new, empty map each time MapFactory changes, so parsers
            // created before that are not kept in the cache.
            MapFactory.Changed += (s, e) =>
            {
                ms_map = MapFactory._
                                   .Create<System.Tuple<System.Type, System.Type>, IDictionaryParser>();
            };
        }
    }
}
