namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// What the cloud knows of a gateway's connection.
    /// </summary>
    public class GatewayInfoDTO
    {
        public bool IsOnline { get; set; }
    }
}
