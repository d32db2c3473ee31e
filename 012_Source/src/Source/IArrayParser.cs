/*
 * Declares array parsing from either a JsonTextReader or a JSON string, both returning a
 * non-generic IEnumerable.
 */
using Newtonsoft.Json;
using System.Collections;

namespace JsonGen
{
	////////////////////////////////////////////////////////////////////////////////

	public interface IArrayParser
	{
		IEnumerable Parse (JsonTextReader reader, bool returnArray);
		IEnumerable Parse (string json, bool returnArray);
	}
}
