/*
 * Serializes objects to JSON for three UtilsLite serializer interfaces. It prefers the generated
 * JsonGen serializer and parser for the types they support and falls back to Newtonsoft.Json
 * otherwise.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UtilsLite.Droid.FragmentHelper;
using UtilsLite.Droid.JsonParcelable;
using UtilsLite.Droid.RestorableState;

namespace QuanoLin.Mobile.Infrastructure
{
	public class JsonSerializer : UtilsLite.Droid.RestorableState.ISerializer, UtilsLite.Droid.FragmentHelper.ISerializer, UtilsLite.Droid.JsonParcelable.ISerializer
	{
		/// <summary>
		/// Used only by the fallback serializer, giving compact output with null-valued members
		/// left out.
		/// </summary>
		private static readonly JsonSerializerSettings ms_settings = new JsonSerializerSettings()
		{
			Formatting = Newtonsoft.Json.Formatting.None,
			NullValueHandling = NullValueHandling.Ignore
		};

		public string SerializeObject(Object obj)
		{
			if (obj == null)
			{
				return null;
			}

			var serializer = JsonGen.JsonSerializerRegistry.Serializer;
			var objType = obj.GetType();
			return serializer.CanSerialize(objType)
				? serializer
					.Serialize(obj)
				: JsonConvert
					.SerializeObject(obj, ms_settings);
		}

		public object DeserializeObject(string value, Type type)
		{
			var parser = JsonGen.JsonParserRegistry.Parser;
			// The Newtonsoft fallback here uses default settings, not ms_settings.
			return parser.CanParse(type)
				? parser
					.Parse(value, type)
				: JsonConvert
					.DeserializeObject(value, type);
		}
	}
}
