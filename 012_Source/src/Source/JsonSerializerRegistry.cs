/*
 * Mirrors the parser registry for output: a process-wide map from types to write actions and a
 * single lazily created JsonSerializer over it. MapFactory must be set before Register is called
 * or Serializer is first read, because setting it is what creates the map. Each registered action
 * is wrapped so that it takes an object and casts it back to its registered type.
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
	public static class JsonSerializerRegistry
	{
		////////////////////////////////////////////////////////////////////////////////

		public static SettableOnce<IConcurrentMapFactory> MapFactory;

		////////////////////////////////////////////////////////////////////////////////

		static JsonSerializerRegistry ()
		{
			MapFactory = new SettableOnce<IConcurrentMapFactory>();
			ms_serializer = new Lazy<IJsonSerializer>(() => new JsonSerializer(ms_dict));
			// Each change of MapFactory replaces the map with a new, empty one.
			MapFactory.Changed += static (_,_) => ms_dict = MapFactory._.Create<Type,Action<object,JsonTextWriter>>();
		}

		public static void Register<T> (Action<T,JsonTextWriter> action)
			where T: class, new()
		{
			Check.That<PreCondition>()
				.WithId("191124082507").IsNotNull(action);
			var objAction = (object obj, JsonTextWriter wr) => action((T)obj,wr);
			var type = typeof(T);
			ms_dict.TryAdd(type, objAction);
		}

		/// <summary>
		/// The serializer is built on first access with the map as it is at that moment.
		/// </summary>
		public static IJsonSerializer Serializer => ms_serializer.Value;

		////////////////////////////////////////////////////////////////////////////////

		private static IConcurrentMap<Type,Action<object,JsonTextWriter>> ms_dict;
		private static readonly Lazy<IJsonSerializer> ms_serializer;
	}
}
