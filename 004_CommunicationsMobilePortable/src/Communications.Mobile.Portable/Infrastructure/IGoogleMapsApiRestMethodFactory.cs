/*
 * Factory contract that builds an IRestMethod for a relative URL. It has the same optional
 * success, failure and status-code callbacks as IRestMethodFactory, all defaulting to null, but no
 * secure flag.
 */
using System;
using System.Net;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;

namespace QuanoLin.Mobile.Communications.Infrastructure
{
    public interface IGoogleMapsApiRestMethodFactory
    {
        IRestMethod<TResult> Create<TResult>
            (
            String relativeUrl,
            Func<String, TResult> onSuccess = null,
            Func<TResult> onFailure = null,
            Func<HttpStatusCode, bool> isSuccess = null
            );
    }
}
