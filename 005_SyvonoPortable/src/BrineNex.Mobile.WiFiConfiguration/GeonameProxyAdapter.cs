/*
 * Turns the cloud's geoname lookups into the wizard's country and geoname items. Countries come
 * from the shared country cache. The division and city lookups go through the geoname proxy, each
 * sending the signed-in user's token and the phone's culture as read at call time. Their results
 * pass through one conversion that keeps a failed call apart from an empty answer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Presentation.Site;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The geonames of the cloud (with the signed-in user's token and the phone's language) as the wizard's items.
    /// </summary>
    public class GeonameProxyAdapter : IGeonameProxyAdapter
    {
        public readonly Injectable<IGeonameProxy> GeonameProxy = new Injectable<IGeonameProxy>();
        public readonly Injectable<CountryCache> CountryCache = new Injectable<CountryCache>();
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<IAppEnvironment> AppEnvironment = new Injectable<IAppEnvironment>();

        public async Task<IList<CountryItem>> Countries(CancellationToken cancellationToken)
        {
            var countries = await CountryCache._.Countries(cancellationToken);
            // A null list from the cache gives null here, which the wizard reads as not loaded.
            return countries?.Select(x => new CountryItem(x.Code, x.DisplayName, x.EnteringCityEnabled, x.EnteringAddressEnabled)).ToList();
        }

        public async Task<IList<GeonameItem>> Admin1Divisions(string countryCode, CancellationToken cancellationToken)
        {
            return _ToItems(await GeonameProxy._.Admin1Divisions(AppState._.AuthToken, countryCode, AppEnvironment._.SystemCulture, cancellationToken));
        }

        public async Task<IList<GeonameItem>> ChildDivisions(long geonameId, CancellationToken cancellationToken)
        {
            return _ToItems(await GeonameProxy._.ChildDivisions(AppState._.AuthToken, geonameId, AppEnvironment._.SystemCulture, cancellationToken));
        }

        public async Task<IList<GeonameItem>> DescendantCities(long geonameId, CancellationToken cancellationToken)
        {
            return _ToItems(await GeonameProxy._.DescendantCities(AppState._.AuthToken, geonameId, AppEnvironment._.SystemCulture, cancellationToken));
        }

        private static IList<GeonameItem> _ToItems(ProxyResult<GeonameListDTO> result)
        {
            // A failed call gives null, not an empty list, so the caller can tell an error from a
            // place with no subdivisions.
            if (!result.Success)
            {
                return null;
            }
            // On success, a missing result or a missing items list gives an empty list; each item
            // keeps its id, its name and whether it has children.
            return (result.Result?.Items).EmptyIfNull().Select(x => new GeonameItem(x.Id, x.Name, x.HasChildren)).ToList();
        }
    }
}
