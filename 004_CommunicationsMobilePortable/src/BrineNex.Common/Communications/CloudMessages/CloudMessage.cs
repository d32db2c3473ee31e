using System;

namespace BrineNex.Common.Communications.CloudMessages
{
    /// <summary>
    /// A push notification of the cloud about a gateway; MyApplication registers every subclass by its full name.
    /// </summary>
    public abstract class CloudMessage : MessageBase
    {
        public string GatewayId { get; set; }

        public DateTime UtcTimestamp { get; set; }
    }
}
