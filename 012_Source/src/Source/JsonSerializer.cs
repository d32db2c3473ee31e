/*
 * Turns objects into JSON text by looking up a per-type writer action in a map keyed by Type.
 * CanSerialize decides support recursively: a type counts if it has its own entry, or is an array
 * or generic list with a supported element type, or a generic dictionary with a supported value
 * type. _SerializeImpl sends arrays, lists and dictionaries to writers that emit the brackets
 * themselves and call the element or value action for each item. Other types run their own action
 * on a fresh JsonTextWriter over a StringBuilder. DateTime values are formatted separately as
 * plain text.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UtilsLite;
using UtilsLite.Collections;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

////////////////////////////////////////////////////////////////////////////////

namespace JsonGen
{
	public class JsonSerializer : IJsonSerializer
	{
		////////////////////////////////////////////////////////////////////////////////

		public JsonSerializer (IConcurrentMap<Type,Action<object,JsonTextWriter>> dict)
		{
			// The map is required and kept by reference, not copied.
			Check.That<PreCondition>()
				.WithId("191124081901").IsNotNull(dict);
			m_dict = dict;
		}

		////////////////////////////////////////////////////////////////////////////////
		//
		// Serializer API
		//

		public bool CanSerialize (Type type)
		{
			// A registered action makes the type supported without looking at its shape.
			if (m_dict.Get(type).IsDefined)
			{
				return true;
			}
			// The check recurses, so int[][] is supported when int has an entry: int[][] leads to
			// int[], which leads to int.
			if (type.IsArray || TypeHelper.IsGenericList(type))
			{
				Type elemType = TypeHelper.ArrayElementType(type);
				if (CanSerialize(elemType))
				{
					return true;
				}
			}
			// Only the value type is checked; keys are later written through ToString, so any key
			// type passes.
			if (TypeHelper.IsGenericDictionary(type))
			{
				Type valueType = type.GetGenericArguments().Last();
				if (CanSerialize(valueType))
				{
					return true;
				}
			}
			return false;
		}

		public string Serialize (object obj, bool indented)
		{
			// A null obj yields a null type, which fails the precondition below; the generic
			// overload passes the static type instead, so a null list or dictionary is written as
			// null.
			return _SerializeImpl(obj,obj?.GetType(),indented);
		}

		public string Serialize<T> (T obj, bool indented)
		{
			return _SerializeImpl(obj,typeof(T),indented);
		}

		private string _SerializeImpl (object obj, Type type, bool indented)
		{
			Check.That<PreCondition>()
				.WithId("191127183948").IsNotNull(type)
				.WithId("191127183254").IsTrue(CanSerialize(type));

			// Shape is checked before the map, so arrays and lists go to _SerializeArray even if
			// the map also has an entry for the collection type itself.
			if (type.IsArray || TypeHelper.IsGenericList(type))
			{
				Type elemType = TypeHelper.ArrayElementType(type);
				return _SerializeArray((IEnumerable)obj,elemType,indented);
			}
			else if (TypeHelper.IsGenericDictionary(type))
			{
				Type[] genArgs = type.GetGenericArguments();
				Type keyType = genArgs.First();
				Type valType = genArgs.Last();
				return _SerializeDictionary((IDictionary)obj,keyType,valType,indented);
			}
			var sb = new StringBuilder();
			// Disposing the writer before reading the builder ensures its output has been written
			// into the builder.
			using (var sw = new JsonTextWriter(new StringWriter(sb)) { Formatting = indented?Formatting.Indented:Formatting.None })
			{
				m_dict.Get(type).Value(obj,sw);
			}
			return sb.ToString();
		}

		private string _SerializeArray (IEnumerable? list, Type elemType, bool indented)
		{
			Check.That<PreCondition>()
				.WithId("191126143732").IsNotNull(elemType)
				.WithId("191126143058").IsTrue(CanSerialize(elemType));

			var sb = new StringBuilder();
			using (var writer = new JsonTextWriter(new StringWriter(sb)) { Formatting = indented?Formatting.Indented:Formatting.None })
			{
				// A null sequence is written as the JSON literal null, not as an empty array.
				if (list == null)
				{
					writer.WriteNull();
					return sb.ToString();
				}
				// The element action is fetched once and reused; null items are written as null
				// without calling it, so here the action only receives non-null items.
				var action = m_dict.Get(elemType).Value;
				writer.WriteStartArray();
				foreach (var elem in list)
				{
					if (elem == null)
					{
						writer.WriteNull();
					}
					else
					{
						action(elem!,writer);
					}
				}
				writer.WriteEndArray();
			}
			return sb.ToString();
		}

		/// <summary>
		/// Each key becomes a property name through ToString, in the order dict.Keys enumerates
		/// them; for example, key 1 in a Dictionary&lt;int,T&gt; becomes the property "1".
		/// </summary>
		private string _SerializeDictionary (IDictionary dict, Type keyType, Type valType, bool indented)
		{
			Check.That<PreCondition>()
				.WithId("191126172534").IsNotNull(keyType)
				.WithId("191126172550").IsNotNull(valType)
				.WithId("191126172555").IsTrue(CanSerialize(valType));

			var sb = new StringBuilder();
			using (var writer = new JsonTextWriter(new StringWriter(sb)) { Formatting = indented?Formatting.Indented:Formatting.None })
			{
				if (dict == null)
				{
					writer.WriteNull();
					return sb.ToString();
				}
				var action = m_dict.Get(valType).Value;
				writer.WriteStartObject();
				foreach (var index in dict.Keys)
				{
					writer.WritePropertyName(index.ToString()!);
					var elem = dict[index];
					if (elem == null)
					{
						writer.WriteNull();
					}
					else
					{
						action(elem,writer);
					}
				}
				writer.WriteEndObject();
			}
			return sb.ToString();
		}

		////////////////////////////////////////////////////////////////////////////////

		public string Serialize (DateTime dateTime)
		{
			// Seven fraction digits keep tick precision; the trailing Z marks UTC.
			if (dateTime.Kind == DateTimeKind.Utc)
			{
				return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ");
			}
			// Unspecified kind gets no zone suffix.
			if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffff");
			}
			// Local values take the offset of the local zone at that instant; a zero or negative
			// offset gets the minus sign.
			var offset = TimeZoneInfo.Local.GetUtcOffset(dateTime);
			var sign = offset > TimeSpan.Zero ? "+" : "-";
			return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffff"+sign+offset.ToShortTimeString());
		}

		////////////////////////////////////////////////////////////////////////////////

		private readonly IConcurrentMap<Type,Action<object,JsonTextWriter>> m_dict;
	}
}
