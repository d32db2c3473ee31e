namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// The geonames divisions a Google Maps address resolves to; the proxies only pass it through.
    /// </summary>
    public class ResolvedGeonameHierarchyDTO
    {
    }
}
