/*
 * Declares dictionary parsing from either a JsonTextReader or a JSON string into a non-generic
 * IDictionary.
 */
using Newtonsoft.Json;
using System.Collections;

namespace JsonGen
{
	////////////////////////////////////////////////////////////////////////////////

	public interface IDictionaryParser
	{
		IDictionary Parse (JsonTextReader reader);
		IDictionary Parse (string json);
	}
}
