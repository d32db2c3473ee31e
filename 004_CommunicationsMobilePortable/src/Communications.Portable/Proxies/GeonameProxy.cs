/*
 * Client-side calls for the geoname service: country lists, first-level divisions of a country,
 * child divisions and descendant cities of a geoname, resolving map locality data, and lookups
 * from GPS coordinates. Each method runs its Check preconditions, builds a relative address with
 * the QueryStringBuilder result appended, asks the shared factory for a request typed by the
 * expected result, and returns the GET or POST task without awaiting it. The Check calls run
 * before any request is created.
 */
using UtilsLite.Diagnostics;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Globalization;
using UtilsLite.Extensions;
using QuanoLin.Mobile.Communications.Infrastructure;
using BrineNex.Common.Communications.Utility;
using BrineNex.Common.Communications.Models;

namespace QuanoLin.Mobile.Communications.Proxies
{
	public class GeonameProxy : ProxyBase, IGeonameProxy
	{
		public Task<ProxyResult<List<CountryDTO>>> Countries(AuthToken authToken, CultureInfo culture, CancellationToken cancellationToken)
		{
			Check.That<PreCondition>().WithId("150720092957").IsNotNull(authToken);
			Check.That<PreCondition>().WithId("150723165844").IsNotNull(culture);

			// Culture goes into the query string rather than the path, so the endpoint address
			// itself stays fixed.
			var qsb = QueryStringBuilder()
								.Culture(culture);

			return Factory.Value.Create<List<CountryDTO>>("geoname/countries"
													+ qsb)
								.ExecuteGetAsync(authToken, cancellationToken);
		}

		public Task<ProxyResult<GeonameListDTO>> Admin1Divisions(AuthToken authToken, string countryCode, CultureInfo culture, CancellationToken cancellationToken)
		{
			Check.That<PreCondition>().WithId("150720093035").IsNotNull(authToken);
			Check.That<PreCondition>().WithId("150720093044").IsNotNullOrEmpty(countryCode, true);

			var qsb = QueryStringBuilder()
								.Culture(culture);

			// The country code is trimmed before it becomes a path segment, so " it " gives
			// geoname/admin1Divisions/it followed by the query string.
			return Factory.Value.Create<GeonameListDTO>("geoname/admin1Divisions/"
														+ countryCode.Trim()
														+ qsb)
								.ExecuteGetAsync(authToken, cancellationToken);
		}

		public Task<ProxyResult<GeonameListDTO>> ChildDivisions(AuthToken authToken, long geonameId, CultureInfo culture, CancellationToken cancellationToken)
		{
			Check.That<PreCondition>().WithId("150720093300").IsNotNull(authToken);

			var qsb = QueryStringBuilder()
								.Culture(culture);

			// The id is concatenated with default long formatting, so id 42 yields
			// geoname/childDivisions/42 plus the culture query; DescendantCities builds its
			// address the same way.
			return Factory.Value.Create<GeonameListDTO>("geoname/childDivisions/"
														+ geonameId
														+ qsb)
								.ExecuteGetAsync(authToken, cancellationToken);
		}

		public Task<ProxyResult<GeonameListDTO>> DescendantCities(AuthToken authToken, long geonameId, CultureInfo culture, CancellationToken cancellationToken)
		{
			Check.That<PreCondition>().WithId("150720093314").IsNotNull(authToken);

			var qsb = QueryStringBuilder()
								.Culture(culture);

			return Factory.Value.Create<GeonameListDTO>("geoname/descendantCities/"
														+ geonameId
														+ qsb)
								.ExecuteGetAsync(authToken, cancellationToken);
		}

		/// <summary>
		/// Resolve locality text (containing a city name) from Google to geoname
		/// </summary>
		public Task<ProxyResult<ResolvedGeonameHierarchyDTO>> Resolve(AuthToken authToken, GoogleMapsDataDTO googleMapsData, CultureInfo culture, CancellationToken cancellationToken)
		{
			Check
				.That<PreCondition>()
				.WithId("190302141324").IsNotNull(authToken)
				.WithId("190302141328").IsNotNull(googleMapsData)
				.WithId("190304113258").IsNotNull(culture);

			var qsb = QueryStringBuilder()
						.Culture(culture);

			// This is the only geoname call sent as POST: the map data object goes in the request
			// body while culture stays in the query string.
			return Factory.Value.Create<ResolvedGeonameHierarchyDTO>("geoname/resolve"
														+ qsb)
						.ExecutePostAsync(authToken, googleMapsData, cancellationToken);
		}

		public Task<ProxyResult<ReverseGeocodingResultDTO>> FromGpsCoords(AuthToken authToken, double latitude, double longitude, CultureInfo culture, CancellationToken cancellationToken)
		{
			// Latitude, longitude and culture are all query parameters, added in that order.
			var qsb = QueryStringBuilder()
						.Latitude(latitude)
						.Longitude(longitude)
						.Culture(culture);

			return Factory.Value.Create<ReverseGeocodingResultDTO>("geoname/fromGpsCoords"
														+ qsb)
						.ExecuteGetAsync(authToken, cancellationToken);
		}

		public Task<ProxyResult<GeonameHierarchyDTO>> HierarchyFromGpsCoords(AuthToken authToken, double latitude, double longitude, CultureInfo culture, CancellationToken cancellationToken)
		{
			var qsb = QueryStringBuilder()
						.Latitude(latitude)
						.Longitude(longitude)
						.Culture(culture);

			// Same query as FromGpsCoords; only the endpoint and the result type differ.
			return Factory.Value.Create<GeonameHierarchyDTO>("geoname/hierarchyFromGpsCoords"
														+ qsb)
						.ExecuteGetAsync(authToken, cancellationToken);
		}
	}
}
