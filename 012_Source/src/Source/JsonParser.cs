/*
 * Turns JSON text into typed values by dispatching on the target type: per-type parsers held in a
 * shared concurrent map, lists and arrays through an array-parser factory, and generic
 * dictionaries through a dictionary-parser factory. CanParse decides recursively whether a type
 * can be reached this way, and Parse requires that as a precondition. Registered parsers receive
 * this instance, so nested values can go back through the same parser while everything advances
 * one JsonTextReader. A helper class adds a fallback path for types the parser cannot handle.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Globalization;
using UtilsLite;
using UtilsLite.Collections;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Globalization;

namespace JsonGen
{
	////////////////////////////////////////////////////////////////////////////////

	public class JsonParser : DiagnosableObject, IJsonParser
	{
		////////////////////////////////////////////////////////////////////////////////

		internal JsonParser (IConcurrentMap<Type, Func<JsonTextReader,IJsonParser,object>> dict)
		{
			Check.That<PreCondition>()
				.WithId("191123235808").IsNotNull(dict);
			// The map is kept by reference, so parsers added to it after construction are still
			// found.
			m_dict = dict;
		}

		////////////////////////////////////////////////////////////////////////////////

		//
		// Parser API
		//

		public bool CanParse<T> ()
		{
			return CanParse(typeof(T));
		}

		/// <summary>
		/// Accepts a registered type, a list or array whose element type is parsable, or a generic
		/// dictionary whose value type is parsable; key types are not checked. For example,
		/// List&lt;Foo[]&gt; passes if Foo is registered: List gives element Foo[], which gives
		/// element Foo.
		/// </summary>
		public bool CanParse (Type type)
		{
			if (m_dict.Get(type).IsDefined)
			{
				return true;
			}
			Type elemType = null;
			if (TypeHelper.IsGenericList(type) || type.IsArray)
			{
				elemType = TypeHelper.ArrayElementType(type);
			}
			if (elemType != null && CanParse(elemType))
			{
				return true;
			}
			if (TypeHelper.IsGenericDictionary(type))
			{
				// The last generic argument of a dictionary type is its value type.
				Type valueType = type.GetGenericArguments().Last();
				if (CanParse(valueType))
				{
					return true;
				}
			}
			return false;
		}

		/// <param name="json">
		/// A JSON string
		/// </param>
		/// <returns>
		/// The result of the conversion
		/// </returns>
		public T Parse<T> (string json)
		{
			// Null or blank input never reaches the reader.
			if (json.IsNullOrBlank())
			{
				return Null.OfType<T>();
			}

			// Disposing the reader also closes the StringReader wrapped inside it.
			using (var reader = new JsonTextReader(new StringReader(json)))
			{
				return Parse<T>(reader);
			}
		}

		/// <param name="json">
		/// A JSON string
		/// </param>
		/// <returns>
		/// The result of the conversion
		/// </returns>
		public object Parse (string json, Type type)
		{
			if (json.IsNullOrBlank())
			{
				return null;
			}

			using (var reader = new JsonTextReader(new StringReader(json)))
			{
				return Parse(reader, type);
			}
		}

		/// <param name="reader">A JSON text reader</param>
		/// <returns>The result of the conversion</returns>
		public T Parse<T> (JsonTextReader reader)
		{
			return (T)Parse(reader, typeof(T));
		}

		public object Parse (JsonTextReader reader, Type type)
		{
			// The CanParse check means unsupported types fail here rather than at the map lookup
			// below.
			Check.That<PreCondition>()
				.WithId("191123235759").IsNotNull(reader)
				.WithId("191126204658").IsNotNull(type)
				.WithId("191123235733").IsTrue(CanParse(type));

			Type elemType = null;
			if (TypeHelper.IsGenericList(type) || type.IsArray)
			{
				elemType = TypeHelper.ArrayElementType(type);
			}
			if (elemType != null && CanParse(elemType))
			{
				// The flag tells the array parser whether the target is an array rather than a
				// list.
				return ArrayParserFactory.Create(elemType).Parse(reader,type.IsArray);
			}
			if (TypeHelper.IsGenericDictionary(type))
			{
				Type[] genArgs = type.GetGenericArguments();
				Type keyType = genArgs.First();
				Type valueType = genArgs.Last();
				if (CanParse(valueType))
				{
					return DictionaryParserFactory.Create(keyType,valueType).Parse(reader);
				}
			}
			// For a registered type this is the only remaining path, and the parser passes itself
			// in so the function can parse nested values.
			return m_dict.Get(type).Value(reader,this);
		}

		////////////////////////////////////////////////////////////////////////////////

		public T ParsePrimitive<T> (JsonTextReader reader)
		{
			Type type = typeof(T);
			// DateTime and Boolean are returned as the reader already typed them, so the reader
			// must be positioned on such a token.
			if (type == typeof(DateTime))
			{
				return (T)(object)reader.Value;
			}
			if (type == typeof(Boolean))
			{
				return (T)(object)reader.Value;
			}
			if (type == typeof(Single) || type == typeof(Double) || type == typeof(Decimal))
			{
				throw new InvalidOperationException("Use specific JsonTextReader methods");
			}
			// The invariant culture makes the reader value's ToString and the integer parses below
			// use '.' and no grouping, whatever the thread culture is.
			using (new CultureScope(CultureInfo.InvariantCulture))
			{
				var str = reader.Value!.ToString()!;
				return ParsePrimitive<T>(str);
			}
		}

		public T ParsePrimitive<T> (string text)
		{
			Type type = typeof(T);
			if (type == typeof(string))
			{
				return (T)(object)text;
			}
			// Integer and TimeSpan-free branches use the current culture, which the reader
			// overload sets to invariant; direct callers get the thread culture.
			if (type == typeof(Int32))
			{
				return (T)(object)Int32.Parse(text);
			}
			if (type == typeof(UInt32))
			{
				return (T)(object)UInt32.Parse(text);
			}
			if (type == typeof(Int64))
			{
				return (T)(object)Int64.Parse(text);
			}
			if (type == typeof(UInt64))
			{
				return (T)(object)UInt64.Parse(text);
			}
			if (type == typeof(Int16))
			{
				return (T)(object)Int16.Parse(text);
			}
			if (type == typeof(UInt16))
			{
				return (T)(object)UInt16.Parse(text);
			}
			if (type == typeof(Byte))
			{
				return (T)(object)Byte.Parse(text);
			}
			if (type == typeof(Boolean))
			{
				return (T)(object)Boolean.Parse(text);
			}
			if (type == typeof(Double))
			{
				// Float allows a sign, a decimal point and an exponent, so " -1.5e3 " parses to
				// -1500.
				const NumberStyles ns = NumberStyles.Float | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;
				return (T)(object)Double.Parse(text, ns, CultureInfo.InvariantCulture);
			}
			if (type == typeof(Single))
			{
				const NumberStyles ns = NumberStyles.Float | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;
				return (T)(object)Single.Parse(text, ns, CultureInfo.InvariantCulture);
			}
			if (type == typeof(Decimal))
			{
				const NumberStyles ns = NumberStyles.Float | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;
				return (T)(object)Decimal.Parse(text, ns, CultureInfo.InvariantCulture);
			}
			if (type == typeof(TimeSpan))
			{
				return (T)(object)TimeSpan.Parse(text, CultureInfo.InvariantCulture);
			}
			if (type.IsEnum)
			{
				// Enum names match case-insensitively, so "red" parses to a member named Red.
				return (T)Enum.Parse(typeof(T), text, true);
			}
			if (type == typeof(DateTime))
			{
				return (T)(object)ParseDateTime(text);
			}
			// Any type not listed above throws, including nullable types.
			throw new InvalidOperationException("Unsupported primitive type \""+type.FullName+"\"");
		}

		public T? ParseNullablePrimitive<T> (JsonTextReader reader)
			where T: struct
		{
			// A JSON null token carries a null Value, which maps to an empty nullable.
			if (reader.Value == null)
			{
				return null;
			}
			return ParsePrimitive<T>(reader);
		}

		/// <summary>
		/// Accepts exactly seven fractional digits in three forms: a trailing Z gives a UTC time, a
		/// "+hh:mm" or "-hh:mm" suffix is converted to local time, and anything else is kept as
		/// Unspecified.
		/// </summary>
		public DateTime ParseDateTime (string iso8601)
		{
			if (iso8601.EndsWith("Z"))
			{
				return DateTime.ParseExact(iso8601, "yyyy-MM-ddTHH:mm:ss.fffffffZ", CultureInfo.InvariantCulture).ToKind(DateTimeKind.Utc);
			}
			int i1 = iso8601.LastIndexOf('+');
			int i2 = iso8601.LastIndexOf('-');
			// For "2019-01-02T03:04:05.0000000+01:00" (length 33) the '+' sits at 27 = 33-6.
			// Without an offset the last '-' is the date's, at index 7, which never matches.
			if (i1 == iso8601.Length-6 || i2 == iso8601.Length-6)
			{
				return DateTimeOffset.ParseExact(iso8601, "yyyy-MM-ddTHH:mm:ss.fffffffzzz", CultureInfo.InvariantCulture).LocalDateTime;
			}
			return DateTime.ParseExact(iso8601, "yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture).ToKind(DateTimeKind.Unspecified);
		}

		////////////////////////////////////////////////////////////////////////////////

		public Dictionary<TKey,TValue> ParseDictionary<TKey,TValue> (JsonTextReader reader)
		{
			// DateTime values are excluded because the value text below goes through ToString
			// rather than the reader's typed DateTime.
			Check.That<PreCondition>()
				.WithId("191123235830").IsNotNull(reader)
				.WithId("191124203023").IsTrue(typeof(TValue) != typeof(DateTime));
			Dictionary<TKey,TValue> dict = null;
			int count = 0;
			while (reader.Read())
			{
				count++;
				var t = reader.TokenType;
				// A JSON null as the first token yields null rather than an empty dictionary.
				if (count == 1 && t == JsonToken.Null)
				{
					return null;
				}
				// When the caller hands over the reader already on StartObject, this branch is
				// skipped and the dictionary is created lazily by the ?? on first insert.
				if (t == JsonToken.StartObject)
				{
					dict = new Dictionary<TKey,TValue>();
				}
				else if (t == JsonToken.EndObject)
				{
					break;
				}
				if (reader.Value != null && t == JsonToken.PropertyName)
				{
					var keyStr = reader.Value.ToString()!;
					// Moves from the property name to its value token.
					reader.Read();
					t = reader.TokenType;
					// Keys come from the property name text, so "42" becomes 42 for an int key;
					// Add throws on a duplicate key.
					var key = ParsePrimitive<TKey>(keyStr);
					if (t == JsonToken.Null)
					{
						(dict ?? (dict = new Dictionary<TKey,TValue>())).Add(key, default(TValue)!);
					}
					else if (TypeHelper.IsPrimitiveType(typeof(TValue)))
					{
						var val = ParsePrimitive<TValue>(reader.Value!.ToString()!);
						(dict ?? (dict = new Dictionary<TKey,TValue>())).Add(key, val);
					}
					else
					{
						// Non-primitive values are parsed by the nested Parse, which consumes the
						// whole value.
						var val = Parse<TValue>(reader);
						(dict ?? (dict = new Dictionary<TKey,TValue>())).Add(key, val);
					}
				}
			}
			// Returns null if the reader ends before any object start or property.
			return dict;
		}

		////////////////////////////////////////////////////////////////////////////////

		public List<T> ParseArray<T> (JsonTextReader reader)
		{
			Check.That<PreCondition>()
				.WithId("191123235830").IsNotNull(reader);

			// The list is created lazily, so each add site initialises it if needed.
			List<T> list = null;
			int count = 0;
			// a property's parser hands the reader over on the array's start: the first token read is then an element
			bool started = reader.TokenType == JsonToken.StartArray;
			while (reader.Read())
			{
				count++;
				var t = reader.TokenType;
				// Only a null that stands for the whole array returns null; after a handed-over
				// StartArray, a null is an element.
				if (count == 1 && !started && t == JsonToken.Null)
				{
					return null;
				}
				// The array's own opening token. A later StartArray is a nested array element and
				// goes to Parse<T>.
				if (t == JsonToken.StartArray && count == 1 && !started)
				{
					list = new List<T>();
				}
				else if (t == JsonToken.StartArray)
				{
					(list ?? (list = new List<T>())).Add(Parse<T>(reader));
				}
				else if (t == JsonToken.EndArray)
				{
					// An empty array "[]" reads StartArray, then EndArray, and so returns an empty
					// list rather than null.
					return list ?? new List<T>();
				}
				// Primitive elements are parsed from their value text, and a JSON null adds
				// default(T).
				if (TypeHelper.IsPrimitiveType(typeof(T)))
				{
					if (reader.Value != null)
					{
						var valueStr = reader.Value.ToString()!;
						var value = ParsePrimitive<T>(valueStr);
						(list ?? (list = new List<T>())).Add(value);
					}
					else if (t == JsonToken.Null)
					{
						(list ?? (list = new List<T>())).Add(default(T)!);
					}
				}
				else if (t == JsonToken.StartObject)
				{
					// Object elements are parsed by the nested Parse, which consumes the whole
					// object.
					var obj = Parse<T>(reader);
					(list ?? (list = new List<T>())).Add(obj);
				}
				else if (t == JsonToken.Null)
				{
					(list ?? (list = new List<T>())).Add(default(T)!);
				}
			}
			// Reached only if the reader runs out before the closing EndArray.
			return list;
		}

		////////////////////////////////////////////////////////////////////////////////

		readonly IConcurrentMap<Type,Func<JsonTextReader,IJsonParser,object>> m_dict;
	}

	public static class JsonParserHelper
	{
		public static T ParseOrFallback<T> (this IJsonParser parser, string json, Func<string,T> fallback)
		{
			// The fallback is used only when the type cannot be parsed and a fallback is given;
			// otherwise Parse runs and its precondition rejects unparsable types.
			if (!parser.CanParse(typeof(T)) && fallback != null)
			{
				return fallback(json);
			}
			return parser.Parse<T>(json);
		}

		public static object ParseOrFallback (this IJsonParser parser, string json, Type type, Func<string,Type,object> fallback)
		{
			if (!parser.CanParse(type) && fallback != null)
			{
				return fallback(json,type);
			}
			return parser.Parse(json,type);
		}
	}
}
