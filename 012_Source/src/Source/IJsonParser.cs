/*
 * Declares a parser contract that checks whether a type is supported and reads values from a
 * JsonTextReader or a string: any supported type, lists, primitives, nullable structs,
 * dictionaries and a date string.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace JsonGen
{
	////////////////////////////////////////////////////////////////////////////////

	public interface IJsonParser
	{
		bool CanParse<T> ();
		bool CanParse (Type type);

		T Parse<T> (string json);
		object Parse (string json, Type type);
		T Parse<T> (JsonTextReader reader);
		object Parse (JsonTextReader reader, Type type);

		List<T> ParseArray<T> (JsonTextReader reader);

		T ParsePrimitive<T> (JsonTextReader reader);
		T ParsePrimitive<T> (string text);
		/// <summary>
		/// Constrained to structs so that the result can be a Nullable of T.
		/// </summary>
		T? ParseNullablePrimitive<T> (JsonTextReader reader)
			where T: struct;

		DateTime ParseDateTime (string iso8601);

		Dictionary<TKey,TValue> ParseDictionary<TKey,TValue> (JsonTextReader reader);
	}
}
