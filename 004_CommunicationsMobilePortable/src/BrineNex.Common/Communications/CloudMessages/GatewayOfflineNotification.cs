namespace BrineNex.Common.Communications.CloudMessages
{
    /// <summary>
    /// The gateway has been offline for 48 hours.
    /// </summary>
    public class GatewayOfflineNotification : CloudMessage
    {
    }
}
