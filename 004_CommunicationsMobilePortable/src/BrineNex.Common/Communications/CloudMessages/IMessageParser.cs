using System;

namespace BrineNex.Common.Communications.CloudMessages
{
    public interface IMessageParser
    {
        /// <summary>
        /// Reads the message that <paramref name="json"/> holds with <paramref name="deserialize"/>
        /// (json, type → object); null when the json names no known message.
        /// </summary>
        MessageBase TryParse(string json, Func<string, Type, object> deserialize);
    }
}
