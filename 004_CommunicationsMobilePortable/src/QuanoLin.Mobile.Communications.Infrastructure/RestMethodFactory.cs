/*
 * Builds REST calls to the cloud. Each call gets an absolute URL made from the proxy settings'
 * base URL and a relative path, plus the shared JSON converter. It is then wrapped in a decorator
 * that holds the connectivity checker. The three injectables are read on every call to Create.
 */
using System;
using System.Net;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.Serialization;

namespace QuanoLin.Mobile.Communications.Infrastructure
{
    /// <summary>Creates the calls of the proxies to the cloud, under the base URL of the proxy settings.</summary>
    public class RestMethodFactory
        : IRestMethodFactory
    {
        public readonly Injectable<IProxySettings>       ProxySettings       = new Injectable<IProxySettings>();
        public readonly Injectable<IJsonConverter>       JsonConverter       = new Injectable<IJsonConverter>();
        public readonly Injectable<IConnectivityChecker> ConnectivityChecker = new Injectable<IConnectivityChecker>();

        public IRestMethod<TResult> Create<TResult>
            (
            String                     relativeUrl,
            bool                       secure = false,
            Func<string, TResult>      onSuccess = null,
            Func<TResult>              onFailure = null,
            Func<HttpStatusCode, bool> isSuccess = null
            )
        {
            // An empty relative path is rejected before any URL is built.
            Check.That<PreCondition>().WithId("261210180201").IsNotNullOrEmpty(relativeUrl);

            // Slashes are trimmed on both sides so that exactly one joins the parts: base "api/"
            // and path "/items" give "api/items"; secure picks which base URL is used.
            var url = ProxySettings._.BaseUrl(secure).TrimEnd('/') + "/" + relativeUrl.TrimStart('/');

            return new RestMethodDecorator<TResult>(new RestMethod<TResult>(url, JsonConverter._, onSuccess, onFailure, isSuccess),
                                                    ConnectivityChecker._);
        }
    }
}
