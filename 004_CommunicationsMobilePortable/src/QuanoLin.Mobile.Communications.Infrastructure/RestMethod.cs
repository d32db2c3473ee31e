/*
 * Performs one HTTP request against a fixed URL and turns the answer into a ProxyResult. The
 * Execute methods all go through _SendAsync, which adds the token header, sends the request, and
 * then applies the success test to the status code. On success, the body goes through the success
 * parser, which by default reads JSON. On failure, the failure delegate supplies the value. The
 * raw body is attached to the result either way.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Serialization;

namespace QuanoLin.Mobile.Communications.Infrastructure
{
    /// <summary>One call to a REST resource over HTTP: the token goes in its header, the body and the answer are JSON.</summary>
    public class RestMethod<TResult>
        : IRestMethod<TResult>
    {
        #region Fields

        private const string k_jsonMediaType = "application/json";

        /// <summary>
        /// A static field of a generic class, so there is one client for each TResult type, shared
        /// by every call of that type.
        /// </summary>
        private static readonly HttpClient ms_httpClient = new HttpClient();

        private readonly string                     m_url;
        private readonly IJsonConverter             m_jsonConverter;
        private readonly Func<string, TResult>      m_onSuccess;
        private readonly Func<TResult>              m_onFailure;
        private readonly Func<HttpStatusCode, bool> m_isSuccess;

        #endregion

        #region Constructor

        public RestMethod
            (
            string                     url,
            IJsonConverter             jsonConverter,
            Func<string, TResult>      onSuccess = null,
            Func<TResult>              onFailure = null,
            Func<HttpStatusCode, bool> isSuccess = null
            )
        {
            Check.That<PreCondition>().WithId("261210180101").IsNotNullOrEmpty(url)
                 .WithId("261210180102").IsNotNull(jsonConverter);

            m_url           = url;
            m_jsonConverter = jsonConverter;
            m_onSuccess     = onSuccess ?? _FromJson;
            // By default a failed call yields default(TResult), which is null for reference types.
            m_onFailure     = onFailure ?? (() => default(TResult));
            // By default only 2xx statuses count as success. For example, 204 passes, while 304
            // and 404 go to the failure path.
            m_isSuccess     = isSuccess ?? (statusCode => (int)statusCode >= 200 && (int)statusCode < 300);
        }

        #endregion

        #region IRestMethod<TResult>

        public Task<ProxyResult<TResult>> ExecuteGetAsync
            (
            AuthToken         authToken,
            CancellationToken cancellationToken
            )
            => _SendAsync(HttpMethod.Get, authToken, null, cancellationToken);

        public Task<ProxyResult<TResult>> ExecutePostAsync<TBody>
            (
            AuthToken         authToken,
            TBody             body,
            CancellationToken cancellationToken
            )
        {
            // A Null body sends the request with no content.
            var content = body is Null
                              ? null
                              : new StringContent(m_jsonConverter.ToJsonString(body), Encoding.UTF8, k_jsonMediaType);

            return _SendAsync(HttpMethod.Post, authToken, content, cancellationToken);
        }

        public Task<ProxyResult<TResult>> ExecuteDeleteAsync
            (
            AuthToken         authToken,
            CancellationToken cancellationToken
            )
            => _SendAsync(HttpMethod.Delete, authToken, null, cancellationToken);

        #endregion

        #region Private

        private async Task<ProxyResult<TResult>> _SendAsync
            (
            HttpMethod        method,
            AuthToken         authToken,
            HttpContent       content,
            CancellationToken cancellationToken
            )
        {
            // Disposing the request also disposes its content.
            using (var request = new HttpRequestMessage(method, m_url))
            {
                request.Content = content;
                request.Headers.Accept.ParseAdd(k_jsonMediaType);
                // An unauthenticated token sends no header at all.
                if (authToken.Authenticated)
                {
                    request.Headers.TryAddWithoutValidation(authToken.HttpHeader, authToken.Value);
                }

                HttpResponseMessage response;
                try
                {
                    response = await ms_httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
                }
                catch (HttpRequestException)
                {
                    // Network-level failures become InternetUnreachableException. Cancellation is
                    // not an HttpRequestException, so it still surfaces as such.
                    throw new InternetUnreachableException();
                }

                using (response)
                {
                    // The body is read even on failure, so it can be attached to the result below.
                    var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var success         = m_isSuccess(response.StatusCode);
                    // Non-2xx statuses do not throw; only the success path parses the body, and a
                    // parse error thrown there propagates to the caller.
                    var result          = success ? m_onSuccess(responseContent) : m_onFailure();

                    return new ProxyResult<TResult>(success, response.StatusCode, result).WithResponseContent(responseContent);
                }
            }
        }

        private TResult _FromJson(string json)
        {
            // A Null result type returns the shared instance without parsing, so an empty body is
            // accepted.
            if (typeof(TResult) == typeof(Null))
            {
                return (TResult)(object)Null.Instance;
            }

            return m_jsonConverter.FromJsonString<TResult>(json);
        }

        #endregion
    }
}
