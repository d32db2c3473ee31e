using System;

namespace UtilsLite.Droid.JsonParcelable
{
    /// <summary>
    /// Turns objects into the JSON strings carried in parcels and bundles, and back.
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Its output is what DeserializeObject takes back, together with the object's type.
        /// </summary>
        string SerializeObject(object obj);

        object DeserializeObject(string value, Type type);
    }
}
