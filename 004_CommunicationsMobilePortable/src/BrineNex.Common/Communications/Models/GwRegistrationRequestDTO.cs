namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The request the WiFi wizard sends to register a gateway to the user; the proxies only pass it through.
    /// </summary>
    public class GwRegistrationRequestDTO
    {
    }
}
