namespace BrineNex.Common.Communications.CloudMessages
{
    /// <summary>
    /// A bus error that stops the plant.
    /// </summary>
    public class BlockingErrorNotification : BusErrorNotificationBase
    {
    }
}
