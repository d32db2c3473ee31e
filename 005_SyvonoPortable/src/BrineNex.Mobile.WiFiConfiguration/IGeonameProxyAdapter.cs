using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Presentation.Site;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The geonames the wizard offers for the site of a new plant; null when they cannot be loaded.
    /// </summary>
    public interface IGeonameProxyAdapter
    {
        Task<IList<CountryItem>> Countries(CancellationToken cancellationToken);

        Task<IList<GeonameItem>> Admin1Divisions(string countryCode, CancellationToken cancellationToken);

        Task<IList<GeonameItem>> ChildDivisions(long geonameId, CancellationToken cancellationToken);

        Task<IList<GeonameItem>> DescendantCities(long geonameId, CancellationToken cancellationToken);
    }
}
