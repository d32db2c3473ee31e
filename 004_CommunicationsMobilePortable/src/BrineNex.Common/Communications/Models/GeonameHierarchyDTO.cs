namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The geonames divisions that hold a point; the proxies only pass it through.
    /// </summary>
    public class GeonameHierarchyDTO
    {
    }
}
