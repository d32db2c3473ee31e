using System;

namespace UtilsLite.Droid.FragmentHelper
{
    /// <summary>
    /// Turns the arguments of a fragment made by UtilsLite.FragmentHelper into the string kept in its arguments bundle, and back.
    /// </summary>
    public interface ISerializer
    {
        string SerializeObject(object obj);

        object DeserializeObject(string value, Type type);
    }
}
