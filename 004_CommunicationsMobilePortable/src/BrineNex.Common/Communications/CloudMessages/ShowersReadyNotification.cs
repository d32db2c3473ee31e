namespace BrineNex.Common.Communications.CloudMessages
{
    /// <summary>
    /// The hot water of the plant is ready.
    /// </summary>
    public class ShowersReadyNotification : CloudMessage
    {
        /// <summary>
        /// The text to show; the app's own one when missing.
        /// </summary>
        public string Message { get; set; }
    }
}
