/*
 * Builds REST calls to the Google Maps web services. Each call joins a relative path to a fixed
 * base URL. It then wraps a RestMethod, which uses the injected JSON converter, in a
 * RestMethodDecorator that is given the connectivity checker from the constructor.
 */
using System;
using System.Net;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.Serialization;

namespace QuanoLin.Mobile.Communications.Infrastructure
{
    /// <summary>Creates the calls to the Google Maps web services (places search).</summary>
    public class GoogleMapsApiRestMethodFactory
        : IGoogleMapsApiRestMethodFactory
    {
        /// <summary>
        /// Ends in a slash, so the relative path has its leading slashes removed before joining.
        /// </summary>
        private const string k_baseUrl = "https://maps.googleapis.com/maps/api/";

        private readonly IConnectivityChecker m_connectivityChecker;

        public readonly Injectable<IJsonConverter> JsonConverter = new Injectable<IJsonConverter>();

        public GoogleMapsApiRestMethodFactory(IConnectivityChecker connectivityChecker)
        {
            Check.That<PreCondition>().WithId("261210180301").IsNotNull(connectivityChecker);

            m_connectivityChecker = connectivityChecker;
        }

        public IRestMethod<TResult> Create<TResult>
            (
            String                     relativeUrl,
            Func<String, TResult>      onSuccess = null,
            Func<TResult>              onFailure = null,
            Func<HttpStatusCode, bool> isSuccess = null
            )
        {
            Check.That<PreCondition>().WithId("261210180302").IsNotNullOrEmpty(relativeUrl);

            return new RestMethodDecorator<TResult>(new RestMethod<TResult>(k_baseUrl + relativeUrl.TrimStart('/'), JsonConverter._, onSuccess, onFailure, isSuccess),
                                                    m_connectivityChecker);
        }
    }
}
