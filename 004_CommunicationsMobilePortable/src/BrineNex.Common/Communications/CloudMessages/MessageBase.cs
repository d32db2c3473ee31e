namespace BrineNex.Common.Communications.CloudMessages
{
    /// <summary>
    /// The base of the messages an <see cref="IMessageParser"/> parses.
    /// </summary>
    public abstract class MessageBase
    {
        /// <summary>
        /// The name the message is registered under, written with it so that the parser knows which type to read.
        /// </summary>
        public string MessageType
        {
            get { return GetType().FullName; }
        }
    }
}
