/*
 * Keeps a process-wide map from types to parse functions and a single lazily created JsonParser
 * over that map. Setting MapFactory creates the map, so it must be set before Register is called
 * or Parser is first read; the parser picks up the map at that first read. Parsers registered
 * later still take effect because the parser holds the same map instance.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UtilsLite;
using UtilsLite.Collections;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace JsonGen
{
	////////////////////////////////////////////////////////////////////////////////

	public static class JsonParserRegistry
	{
		public static readonly SettableOnce<IConcurrentMapFactory> MapFactory;

		////////////////////////////////////////////////////////////////////////////////

		static JsonParserRegistry ()
		{
			MapFactory = new SettableOnce<IConcurrentMapFactory>();
			ms_parser = new Lazy<IJsonParser>(() => new JsonParser(ms_dict));
			// Each change of MapFactory replaces the map with a new, empty one.
			MapFactory.Changed += static (_,_) => ms_dict = MapFactory._.Create<Type,Func<JsonTextReader,IJsonParser,object>>();
		}

		////////////////////////////////////////////////////////////////////////////////

		public static void Register<T> (Func<JsonTextReader,IJsonParser,T> func)
			where T: class, new()
		{
			Check.That<PreCondition>()
				.WithId("191124082539").IsNotNull(func);
			var objFunc = (JsonTextReader r, IJsonParser p) => func(r,p);
			var type = typeof(T);
			ms_dict.TryAdd(type, objFunc);
		}

		/// <summary>
		/// The parser is built on first access with the map as it is at that moment.
		/// </summary>
		public static IJsonParser Parser => ms_parser.Value;

		////////////////////////////////////////////////////////////////////////////////

		private static IConcurrentMap<Type,Func<JsonTextReader,IJsonParser,object>> ms_dict;
		private static readonly Lazy<IJsonParser> ms_parser;
	}
}
