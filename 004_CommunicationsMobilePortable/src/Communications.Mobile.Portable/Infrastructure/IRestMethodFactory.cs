/*
 * Factory contract that turns a relative URL into an IRestMethod. The secure flag defaults to
 * false. The optional callbacks for success, failure and status-code classification default to
 * null.
 */
using System;
using System.Net;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;

namespace QuanoLin.Mobile.Communications.Infrastructure
{
    public interface IRestMethodFactory
    {
        IRestMethod<TResult> Create<TResult>
            (
            String relativeUrl,
            bool secure = false,
            Func<string, TResult> onSuccess = null,
            Func<TResult> onFailure = null,
            Func<HttpStatusCode, bool> isSuccess = null
            );
    }
}
