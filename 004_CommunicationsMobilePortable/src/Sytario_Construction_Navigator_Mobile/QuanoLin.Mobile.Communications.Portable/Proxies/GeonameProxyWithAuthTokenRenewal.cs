/*
 * Wraps another geoname proxy so each lookup is forwarded unchanged. When the first reply carries
 * HTTP 405 Method Not Allowed, the auth token is renewed through the base class's RenewalService
 * and the same call is sent once more. Every method follows that one pattern: call, test the
 * status code, renew, retry at most once, and return whichever result came last. The wrapped proxy
 * is the only state; it is set once in the constructor and shared by all calls.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications;
using BrineNex.Common.Communications.Models;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class GeonameProxyWithAuthTokenRenewal : ProxyWithAuthTokenRenewalBase, IGeonameProxy
    {
        /// <summary>
        /// Inner proxy that makes the actual requests; this class adds only the renew-and-retry
        /// step around it.
        /// </summary>
        readonly IGeonameProxy m_geonameProxy;

        public GeonameProxyWithAuthTokenRenewal(IGeonameProxy geonameProxy)
        {
            // Precondition check that rejects a null inner proxy up front, so the methods below
            // can call it without null tests.
            Check.That<PreCondition>()
                .WithId("151028102843")
                .IsNotNull(geonameProxy);

            m_geonameProxy = geonameProxy;
        }

        public async Task<ProxyResult<List<CountryDTO>>> Countries(AuthToken authToken, CultureInfo culture, CancellationToken cancellationToken)
        {
            // The first attempt uses the token exactly as the caller passed it.
            var proxyResult = await m_geonameProxy.Countries(authToken, culture, cancellationToken);

            // The && short-circuits, so renewal is attempted only on a 405 reply, and any other
            // status, success or failure, is returned as is. If renewal reports false, the 405
            // result goes back to the caller without a retry.
            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
                proxyResult = await m_geonameProxy.Countries(authToken, culture, cancellationToken);

            return proxyResult;
        }

        /// <summary>
        /// Same renew-and-retry pattern as Countries; the country code goes unchanged to both
        /// attempts.
        /// </summary>
        public async Task<ProxyResult<GeonameListDTO>> Admin1Divisions(AuthToken authToken, string countryCode, CultureInfo culture, CancellationToken cancellationToken)
        {
            var proxyResult = await m_geonameProxy.Admin1Divisions(authToken, countryCode, culture, cancellationToken);

            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
                proxyResult = await m_geonameProxy.Admin1Divisions(authToken, countryCode, culture, cancellationToken);

            return proxyResult;
        }

        /// <summary>
        /// Same pattern; geonameId reaches the inner proxy unchanged on both attempts.
        /// </summary>
        public async Task<ProxyResult<GeonameListDTO>> ChildDivisions(AuthToken authToken, long geonameId, CultureInfo culture, CancellationToken cancellationToken)
        {
            var proxyResult = await m_geonameProxy.ChildDivisions(authToken, geonameId, culture, cancellationToken);

            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
                proxyResult = await m_geonameProxy.ChildDivisions(authToken, geonameId, culture, cancellationToken);

            return proxyResult;
        }

        public async Task<ProxyResult<GeonameListDTO>> DescendantCities(AuthToken authToken, long geonameId, CultureInfo culture, CancellationToken cancellationToken)
        {
            var proxyResult = await m_geonameProxy.DescendantCities(authToken, geonameId, culture, cancellationToken);

            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
                proxyResult = await m_geonameProxy.DescendantCities(authToken, geonameId, culture, cancellationToken);

            return proxyResult;
        }

        /// <summary>
        /// Same pattern; the googleMapsData object is sent again as is on the retry.
        /// </summary>
        public async Task<ProxyResult<ResolvedGeonameHierarchyDTO>> Resolve(AuthToken authToken, GoogleMapsDataDTO googleMapsData, CultureInfo culture, CancellationToken cancellationToken)
        {
            var proxyResult = await m_geonameProxy.Resolve(authToken, googleMapsData, culture, cancellationToken);

            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
                proxyResult = await m_geonameProxy.Resolve(authToken, googleMapsData, culture, cancellationToken);

            return proxyResult;
        }

        /// <summary>
        /// Same pattern; latitude and longitude are forwarded as given, with no range check here.
        /// </summary>
        public async Task<ProxyResult<ReverseGeocodingResultDTO>> FromGpsCoords(AuthToken authToken, double latitude, double longitude, CultureInfo culture, CancellationToken cancellationToken)
        {
            var proxyResult = await m_geonameProxy.FromGpsCoords(authToken, latitude, longitude, culture, cancellationToken);

            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
                proxyResult = await m_geonameProxy.FromGpsCoords(authToken, latitude, longitude, culture, cancellationToken);

            return proxyResult;
        }

        /// <summary>
        /// Same pattern as FromGpsCoords, but it returns the hierarchy result type. The
        /// cancellation token is passed to both attempts and to the renewal.
        /// </summary>
        public async Task<ProxyResult<GeonameHierarchyDTO>> HierarchyFromGpsCoords(AuthToken authToken, double latitude, double longitude, CultureInfo culture, CancellationToken cancellationToken)
        {
            var proxyResult = await m_geonameProxy.HierarchyFromGpsCoords(authToken, latitude, longitude, culture, cancellationToken);

            if (proxyResult.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed && await authToken.TryRenewAsync(RenewalService.Value, cancellationToken))
                proxyResult = await m_geonameProxy.HierarchyFromGpsCoords(authToken, latitude, longitude, culture, cancellationToken);

            return proxyResult;
        }
    }
}
