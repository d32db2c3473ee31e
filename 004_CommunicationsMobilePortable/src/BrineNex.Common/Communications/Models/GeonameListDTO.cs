namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A list of geonames divisions or cities; the proxies only pass it through.
    /// </summary>
    public class GeonameListDTO
    {
    }
}
