namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// How a gateway reaches the cloud (values 1..3).
    /// </summary>
    public enum eGwLinkTypeDTO
    {
        Wifi = 1
    }
}
