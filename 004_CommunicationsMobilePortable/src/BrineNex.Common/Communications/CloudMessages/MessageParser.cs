using System;
using UtilsLite.Messaging;

namespace BrineNex.Common.Communications.CloudMessages
{
    /// <summary>
    /// Reads a cloud message: first the name of its type (<see cref="MessageBase.MessageType"/>), which
    /// <see cref="MessageTypeRegistry"/> resolves (MyApplication registers the cloud messages by full name),
    /// then the message itself as that type.
    /// </summary>
    public class MessageParser : IMessageParser
    {
        public MessageBase TryParse(string json, Func<string, Type, object> deserialize)
        {
            if (string.IsNullOrWhiteSpace(json) || deserialize == null)
                return null;

            var header = deserialize(json, typeof(Header)) as Header;
            if (header == null || string.IsNullOrEmpty(header.MessageType))
                return null;

            Type type;
            if (!MessageTypeRegistry.TryGetType(header.MessageType, out type) || !typeof(MessageBase).IsAssignableFrom(type))
                return null;

            return deserialize(json, type) as MessageBase;
        }

        #region Nested types

        /// <summary>
        /// The part of any message that names its type.
        /// </summary>
        private class Header
        {
            public string MessageType { get; set; }
        }

        #endregion
    }
}
