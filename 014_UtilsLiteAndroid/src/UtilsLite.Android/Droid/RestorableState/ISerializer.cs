using System;

namespace UtilsLite.Droid.RestorableState
{
    /// <summary>
    /// Turns the state of a RestorableState&lt;TState&gt; into the string kept in the saved-instance bundle, and back.
    /// </summary>
    public interface ISerializer
    {
        string SerializeObject(object obj);

        object DeserializeObject(string value, Type type);
    }
}
