/*
 * Parses a JSON array into a typed list or array through the shared registered parser, and builds
 * parsers for element types known only at runtime. ArrayParserFactory.Create makes an
 * ArrayParser<T> by reflection and returns it as the non-generic IArrayParser, whose members
 * forward to the typed Parse. Instances are cached per element type only once a map factory has
 * been set on MapFactory; until then every Create call builds a new parser.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UtilsLite.Extensions;

namespace JsonGen
{
    public class ArrayParser<T> : IArrayParser
    {
        /// <summary>
        /// The caller's reader is read but not disposed here; with returnArray true the list is
        /// copied into a T[], which still satisfies the IList&lt;T&gt; return type.
        /// </summary>
        public IList<T> Parse(JsonTextReader reader, bool returnArray)
        {
            var list = JsonParserRegistry.Parser.ParseArray<T>(reader);

            if (returnArray)
            {
                return list.ToArray();
            }
            else
            {
                return list;
            }
        }

        public IList<T> Parse(string json, bool returnArray)
        {
            // Input that the IsNullOrBlank check rejects yields null rather than an empty
            // collection, so callers must handle null.
            if (json.IsNullOrBlank(true))
                return null;

            using (var reader = new JsonTextReader(new System.IO.StringReader(json)))
            {
                var list = JsonParserRegistry.Parser.ParseArray<T>(reader);

                if (returnArray)
                {
                    return list.ToArray();
                }
                else
                {
                    return list;
                }
            }
        }

        IEnumerable IArrayParser.Parse(JsonTextReader reader, bool returnArray)
        {
            return Parse(reader, returnArray);
        }

        IEnumerable IArrayParser.Parse(string json, bool returnArray)
        {
            return Parse(json, returnArray);
        }
    }
    public static class ArrayParserFactory
    {
        public static readonly UtilsLite.SettableOnce<UtilsLite.Collections.IConcurrentMapFactory>
            MapFactory = new UtilsLite.SettableOnce<UtilsLite.Collections.IConcurrentMapFactory>();

        public static IArrayParser Create(System.Type elemType)
        {
            UtilsLite.Diagnostics.Check
                     .That<UtilsLite.Diagnostics.PreCondition>()
                     .WithId("191126205858")
                     .IsNotNull(elemType);

            // Reading the field once into a local keeps the null check and the lookup on the same
            // map, even if the Changed handler replaces ms_map in between.
            var map = ms_map;

            if (map != null)
            {
                var get = map.Get(elemType);
                if (get.IsDefined)
                {
                    return get.Value;
                }
                else
                {
                    var obj = _CreateInstance(elemType);
                    map.TryAdd(elemType, obj);
                    // The fresh instance is returned whatever TryAdd reports.
                    return obj;
                }
            }
            else
            {
                return _CreateInstance(elemType);
            }
        }

        private static IArrayParser _CreateInstance(System.Type elemType)
        {
            // For elemType int this builds ArrayParser<int>, which Activator creates through its
            // public parameterless constructor.
            var gen = typeof(ArrayParser<>).MakeGenericType(elemType);
            return (IArrayParser)System.Activator.CreateInstance(gen);
        }

        private static UtilsLite.Collections.IConcurrentMap<System.Type, IArrayParser> ms_map;

        static ArrayParserFactory()
        {
            // The cache exists only after MapFactory is set; the handler then swaps in a new,
            // empty map, so earlier Create results are never cached.
            MapFactory.Changed += (s, e) =>
            {
                ms_map = MapFactory._
                                   .Create<System.Type, IArrayParser>();
            };
        }
    }
}
