using Newtonsoft.Json;
using UtilsLite.Serialization;

namespace JsonGen
{
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The JSON converter of the app: the types registered in the JsonGen registries (the generated
	/// JsonConvImpl) go through them, the others through Newtonsoft.Json and their data contracts.
	/// </summary>
	public class JsonConverter : IJsonConverter
	{
		////////////////////////////////////////////////////////////////////////////////

		public string ToJsonString (object value)
		{
			var serializer = JsonSerializerRegistry.Serializer;
			if (value != null && serializer.CanSerialize(value.GetType()))
			{
				return serializer.Serialize(value, false);
			}
			return JsonConvert.SerializeObject(value);
		}

		public T FromJsonString<T> (string json)
		{
			return JsonParserRegistry.Parser.ParseOrFallback<T>(json, JsonConvert.DeserializeObject<T>);
		}
	}
}
