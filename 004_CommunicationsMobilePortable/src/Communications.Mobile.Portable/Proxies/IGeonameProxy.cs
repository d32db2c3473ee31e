/*
 * Contract for place-name lookups, each taking an auth token and a culture. It covers the country
 * list and the first-level divisions of a country. It also covers the child divisions and
 * descendant cities of a geoname id, and resolving Google Maps data into a geoname hierarchy. Two
 * more lookups start from GPS latitude and longitude.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IGeonameProxy
    {
        Task<ProxyResult<List<CountryDTO>>> Countries
            (
            AuthToken authToken,
            CultureInfo culture,
            CancellationToken cancellationToken
            );

        /// <summary>
        /// Finds the country by its code string. The child and descendant lookups below find a
        /// place by a long geoname id.
        /// </summary>
        Task<ProxyResult<GeonameListDTO>> Admin1Divisions
            (
            AuthToken authToken,
            string countryCode,
            CultureInfo culture,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<GeonameListDTO>> ChildDivisions
            (
            AuthToken authToken,
            long geonameId,
            CultureInfo culture,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<GeonameListDTO>> DescendantCities
            (
            AuthToken authToken,
            long geonameId,
            CultureInfo culture,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<ResolvedGeonameHierarchyDTO>> Resolve
            (
            AuthToken authToken,
            GoogleMapsDataDTO googleMapsData,
            CultureInfo culture,
            CancellationToken cancellationToken
            );

        /// <summary>
        /// Returns a reverse-geocoding result for the coordinates. HierarchyFromGpsCoords below
        /// takes the same inputs but returns a geoname hierarchy.
        /// </summary>
        Task<ProxyResult<ReverseGeocodingResultDTO>> FromGpsCoords
            (
            AuthToken authToken,
            double latitude,
            double longitude,
            CultureInfo culture,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<GeonameHierarchyDTO>> HierarchyFromGpsCoords
            (
            AuthToken authToken,
            double latitude,
            double longitude,
            CultureInfo culture,
            CancellationToken cancellationToken
            );
    }
}
