/*
 * Maps values of one enum type to another and keeps the mappings per (source type, destination
 * type) pair in two concurrent maps that exist only once MapFactory has been set.
 * Map(value).To<TDest>() returns the value itself when both types are the same. Otherwise it tries
 * a mapping function registered with RegisterMappingFunc, and then falls back to the literal-based
 * EnumMapping from Mapping. GenerateCsharpCode turns the configured literal mappings into C#
 * source whose Load method registers one switch-based function per pair, so that loaded code
 * serves later lookups through the function path.
 */
namespace UtilsLite
{
	using System;
    using System.Collections.Generic;
    using System.Linq;
	using System.Reflection;
	using System.Text;
    using Check = UtilsLite.Diagnostics.Check;
    using UtilsLite.Collections;
    using UtilsLite.Extensions;

    #region ENUM HELPER
    public static class EnumMapper
    {
        /// <summary>
        /// Both maps are built in this field's Changed handler, so ms_mappings and ms_funcMap stay
        /// null until a factory is set.
        /// </summary>
        public static readonly SettableOnce<IConcurrentMapFactory> MapFactory = new SettableOnce<IConcurrentMapFactory>();
        public static readonly SettableOnce<bool> LazyAutoConfigurationEnabled = new SettableOnce<bool>();

        /// <summary>
        /// ms_mappings holds the literal-based mappings and ms_funcMap holds the object-typed
        /// wrappers around registered functions, both keyed by the source and destination types.
        /// </summary>
        private static IConcurrentMap<Tuple<Type, Type>, IEnumMapping> ms_mappings = null;
        private static IConcurrentMap<Tuple<Type, Type>, Func<object, object, object>> ms_funcMap = null;

        #region STATIC CTOR
        static EnumMapper()
        {
            // Both fields are reassigned from the factory each time Changed fires.
            MapFactory.Changed += (object sender, EventArgs ev) =>
            {
                ms_mappings = MapFactory._.Create<Tuple<Type, Type>, IEnumMapping>();
                ms_funcMap = MapFactory._.Create<Tuple<Type, Type>, Func<object, object, object>>();
            };
        }
        #endregion

        #region MAPPING FUNC
        public static EnumMapping<TSource, TDest> Mapping<TSource, TDest>()
            where TSource : struct, IComparable, IFormattable
            where TDest : struct, IComparable, IFormattable
        {
            var map = ms_mappings;
            // With no maps but lazy configuration enabled, a new mapping is built on every call
            // and is not cached. CreateMap treats this call as internal and skips both its
            // not-null assertion and the add.
            if (map == null && LazyAutoConfigurationEnabled)
                return CreateMap<TSource, TDest>();
			else
				Check.That<Diagnostics.Assertion>().WithId("180316071915").IsNotNull(map);

            var key = Tuple.Create(typeof(TSource), typeof(TDest));
            // On a miss, CreateMap already adds the new mapping under the same key when
            // ms_mappings is this map, so the TryAdd here can return false. Either way, this call
            // returns the mapping it just built.
            return (EnumMapping<TSource, TDest>)map.Get(key).OrElse(() => {
                var mapping = CreateMap<TSource, TDest>();
                map.TryAdd(key, mapping);
                return Option.Some<IEnumMapping>(mapping);
            }).Value;
        }
        #endregion

        #region TYPED MAPPING

        public class Source<TSource>
            where TSource : struct, IComparable, IFormattable
        {
            private static readonly Diagnostics.LoggerProxy ms_logger = new Diagnostics.LoggerProxy(typeof(EnumMapper.Source<TSource>));

            private readonly TSource m_source;
            internal Source(TSource source) { m_source = source; }

            /// <summary>
            /// ignoreMissingMapping only turns off the assertions; an unmapped value still comes
            /// back as EnumHelper&lt;TDest&gt;.Invalid on the literal path.
            /// </summary>
            public TDest To<TDest>(bool ignoreMissingMapping = false)
                where TDest : struct, IComparable, IFormattable
            {
                // The cast goes through object because a generic TSource cannot be converted to
                // TDest directly.
                if (typeof(TSource) == typeof(TDest))
                    return (TDest)(object)m_source;

                var fun = MappingFunc<TSource, TDest>();
                if (fun != null)
                {
                    // Invalid is passed as the default, so a generated switch returns Invalid for
                    // unlisted literals, and the assertion then fails unless missing mappings are
                    // ignored.
                    var val = fun(m_source, EnumHelper<TDest>.Invalid);
                    Check.That<Diagnostics.Assertion>().WithId("191116184744").IsTrue(ignoreMissingMapping || (val.IsValid() == true));
                    return val;
                }

                // The lookup is by literal name. For example, a source value Red becomes "Red",
                // LiteralFor might give "Crimson", and Parse then yields the destination's
                // Crimson; a blank result becomes Invalid.
                string ret = Mapping<TSource, TDest>().LiteralFor(m_source.ToString());
                Func<string> errorMsg = () => "Cannot find mapping for {0}.{1} --> {2}".FormatMe(typeof(TSource).GetSimpleName(), m_source.ToString(), typeof(TDest).GetSimpleName());
                if (!ignoreMissingMapping)
                    Check.That<Diagnostics.Assertion>().WithId("180320155335").IsNotNullOrEmpty(ret, errorMsg: errorMsg());

                if (ret.IsNullOrBlank())
                    return EnumHelper<TDest>.Invalid;
                return EnumHelper<TDest>.Parse(ret);
            }
        }
        
        #endregion

        #region TYPED BUT UNSAFE MAPPING

        public static Source<TSource> Map<TSource>(this TSource source)
            where TSource : struct, IComparable, IFormattable
        {
            return new Source<TSource>(source);
        }
        #endregion

        #region MAPPING FUNC

        /// <summary>
        /// Returns null when no function map exists yet or no function is registered for the pair,
        /// which sends To to the literal path.
        /// </summary>
        public static Func<TSource, TDest, TDest> MappingFunc<TSource, TDest>()
            where TSource : struct, IComparable, IFormattable
            where TDest : struct, IComparable, IFormattable
        {
            var funcMap = ms_funcMap;
            if (funcMap == null)
                return null;
            var key = Tuple.Create(typeof(TSource), typeof(TDest));
            var func = funcMap.Get(key);
            if(!func.IsDefined)
                return null;
            
            // The typed delegate boxes both arguments for the stored wrapper and unboxes its
            // result back to TDest.
            return (TSource src, TDest defaultVal) => (TDest)func.Value(src, defaultVal);
        }
        public static void RegisterMappingFunc<TSource, TDest>(Func<TSource, TDest, TDest> map)
            where TSource : struct, IComparable, IFormattable
            where TDest : struct, IComparable, IFormattable
        {
            Check.That<Diagnostics.PreCondition>().WithId("191116193604").IsNotNull(map);
            // Erasing the types to object lets functions for every pair share one map.
            var wrapper = new Func<object, object, object>((src, defaultVal) => map((TSource)src, (TDest)defaultVal));
            var key = Tuple.Create(typeof(TSource), typeof(TDest));
            // TryAdd fails for a pair already registered, so a second registration of the same
            // pair breaks this postcondition.
            var done = ms_funcMap.TryAdd(key, wrapper);
            Check.That<Diagnostics.PostCondition>().WithId("191116193654").IsTrue(done);
        }

        #endregion

        #region MAPPING CREATION
        public static EnumMapping<TSource, TDest> CreateMap<TSource, TDest>()
            where TSource : struct, IComparable, IFormattable
            where TDest : struct, IComparable, IFormattable
        {
            Check.That<Diagnostics.PreCondition>()
				.WithId("150119090628").IsTrue(typeof(TSource) != typeof(TDest))
				.WithId("150119090637").IsTrue(typeof(TSource).IsEnum)
				.WithId("150119090646").IsTrue(typeof(TDest).IsEnum);

            // Calls from this assembly, such as the lazy path in Mapping, may run without maps.
            // Calls from any other assembly assert that ms_mappings exists.
            bool internalCall = Assembly.GetCallingAssembly() == typeof(EnumMapper).Assembly;
            var result = new EnumMapping<TSource, TDest>();

            var key = Tuple.Create(typeof(TSource), typeof(TDest));
            var mapping = ms_mappings;
			if(!internalCall)
				Check.That<Diagnostics.Assertion>().WithId("180316071716").IsNotNull(mapping);
            if(mapping != null)
			    mapping.TryAdd(key, result);
            return result;
        }
        #endregion

        #region ASSERT
        /// <summary>
        /// Collects every mapping's missing literals into one report, with a header line per pair,
        /// one " - literal" line each and a blank separator, and fails the invariant with that text
        /// if any pair has gaps.
        /// </summary>
        public static void AssertConfigurationIsValid()
        {
            //enumerate all inconsistent mappings
            var error = false;
            var sb = new StringBuilder();
            var mapping = ms_mappings;
            Check.That<Diagnostics.Assertion>().WithId("180315182003").IsNotNull(mapping);
            foreach(var map in mapping.Select(x => x.Value))
            {
                var candidates = map.MissingMappings();
                error |= candidates.Any();

                if(candidates.Any())
                    sb.AppendLine("Missing enum mappings {0} -> {1}:".FormatMe(map.Source.FullName, map.Destination.FullName));
                foreach(var c in candidates)
                    sb.AppendLine(" - " + c);
                if(candidates.Any())
                    sb.AppendLine();
            }

            Check.That<Diagnostics.Invariant>().WithId("150113113756").IsTrue(!error, message:sb.ToString());
        }
        #endregion

        #region OTHER
        /// <summary>
        /// Only the literal-based mappings are cleared; registered functions in ms_funcMap stay.
        /// </summary>
        public static void Reset()
        {
            var mapping = ms_mappings;
            if (mapping != null)
                mapping.Clear();
        }
        #endregion

        #region CODE GEN
        /// <summary>
        /// Writes the loader into output and returns its file name, e.g. "EnumMapperLoader.cs". The
        /// configuration is validated first, so code is generated only when no mapping has missing
        /// literals.
        /// </summary>
        public static string GenerateCsharpCode(ICollection<string> output, string @namespace, string className = "EnumMapperLoader")
        {
            Check.That<Diagnostics.PreCondition>().WithId("191117101547").IsNotNull(output)
                .WithId("191117150214").IsNotNullOrEmpty(@namespace)
                .WithId("191117151445").IsNotNullOrEmpty(className)
                .WithId("191117101308").IsNotNull(ms_mappings);

            AssertConfigurationIsValid();

            var csharp = new CsharpCodeHelper(output);
            using (csharp.BeginNamespace(@namespace))
            using (csharp.BeginClass(className))
            using (csharp.BeginScope("public static void Load()"))
            {
                // Ordering by the concatenated full names keeps the generated text the same from
                // run to run, whatever order the concurrent map enumerates in.
                foreach (var pair in ms_mappings.OrderBy(x => x.Key.Item1.FullName + "_" + x.Key.Item2.FullName))
                {
                    var keyPair = pair.Key;
                    // Each pair gets its own block so that every block can declare a local named
                    // func without clashing.
                    using (csharp.BeginScope(""))
                    {
                        _GenerateCsharpCode(keyPair.Item1, keyPair.Item2, pair.Value, csharp);
                        csharp.WriteLine("EnumMapper.RegisterMappingFunc(func);");
                    }
                }
            }

            return className + ".cs";
        }

        private static IEnumerable<string> _EnumLiterals(Type type) { foreach (var literal in type.GetEnumLiterals().ToArray()) yield return literal.Name; }
        /// <summary>
        /// Nested types report FullName with '+', which is not valid in C#, so Outer+Inner is
        /// written as Outer.Inner.
        /// </summary>
        private static string _FullName(Type type) => type.FullName.EmptyIfNull().Replace("+", ".");
        private static void _GenerateCsharpCode(Type source, Type destination, IEnumMapping mapping, CsharpCodeHelper helper)
        {
            Check.That<Diagnostics.PreCondition>().WithId("191117101308").IsNotNull(ms_mappings);
            using(helper.BeginScope($"Func<{_FullName(source)}, {_FullName(destination)}, {_FullName(destination)}> func = (source, defaultValue) =>", true))
            using(helper.BeginScope("switch(source)"))
            {
                foreach(var sourceLiteral in _EnumLiterals(source).ToArray())
                {
                    var destinationLiteral = mapping.LiteralFor(sourceLiteral);
                    // Source literals without a destination get no case and fall through to the
                    // default branch, which returns the caller's defaultValue.
                    if(destinationLiteral.IsNullOrBlank())
                        continue;
                    helper.WriteLine($"case {_FullName(source)}.{sourceLiteral}:");
                    helper.WriteLine($"\treturn {_FullName(destination)}.{destinationLiteral};");
                    helper.WriteLine("");
                }

                helper.WriteLine("default:");
                helper.WriteLine("\treturn defaultValue;");
                helper.WriteLine("");
            }
        }
        #endregion
    }
    #endregion
}
