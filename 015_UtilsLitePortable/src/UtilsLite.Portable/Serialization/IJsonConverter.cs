namespace UtilsLite.Serialization
{
    /// <summary>
    /// Converts objects to and from JSON text.
    /// </summary>
    public interface IJsonConverter
    {
        string ToJsonString(object value);

        T FromJsonString<T>(string json);
    }
}
