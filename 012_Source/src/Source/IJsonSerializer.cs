/*
 * Declares a serializer contract: a support check by type, object-to-JSON text with optional
 * indentation, and DateTime-to-string.
 */
using System;

namespace JsonGen
{
	////////////////////////////////////////////////////////////////////////////////

	public interface IJsonSerializer
	{
		bool CanSerialize (Type type);

		string Serialize (object obj, bool indented = false);
		string Serialize<T> (T obj, bool indented);
		string Serialize (DateTime dateTime);
	}
}
