namespace BrineNex.Common.Communications.CloudMessages
{
    public static class MessageHelper
    {
        public static bool Is<TMessage>(MessageBase message)
            where TMessage : MessageBase
        {
            return message is TMessage;
        }

        /// <summary>
        /// The message as a <typeparamref name="TMessage"/>, null when it is not one.
        /// </summary>
        public static TMessage As<TMessage>(MessageBase message)
            where TMessage : MessageBase
        {
            return message as TMessage;
        }
    }
}
