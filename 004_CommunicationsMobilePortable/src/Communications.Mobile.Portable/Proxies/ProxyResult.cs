/*
 * Holds the outcome of a proxy call: a success flag, the HTTP status code, optional raw response
 * content and, in the generic subclass, a typed result. Status codes of 600 and above are read as
 * custom codes that map onto an enum the caller chooses.
 */
using System;
using System.Net;
using UtilsLite;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public class ProxyResult
        : IResult
    {
        private readonly bool            m_success;
        private readonly HttpStatusCode  m_statusCode;

        public const int FirstCustomHttpStatusCode = 600;

        protected ProxyResult(bool success, HttpStatusCode statusCode)
        {
            m_success    = success;
            m_statusCode = statusCode;
        }

        public bool Success
            => m_success;

        public HttpStatusCode StatusCode
            => m_statusCode;

        public Int32 StatusCodeAsInt32
            => (Int32)m_statusCode;

        public String ResponseContent { get; protected set; }

        public bool TryParseCustomHttpStatusCode<TEnum>(out TEnum failureCode)
            where TEnum : struct, IComparable, IFormattable
        {
            Int32 tmp = (Int32)StatusCode;

            // Codes below 600 return false and set the enum to its default value.
            if (tmp < FirstCustomHttpStatusCode)
            {
                failureCode = default(TEnum);
                return false;
            }

            // Removes the 600 offset and passes the remainder to EnumHelper as text. For example,
            // status 603 becomes "3", and the result depends on whether TEnum can parse that.
            tmp = tmp - FirstCustomHttpStatusCode;

            return EnumHelper<TEnum>.TryParse(tmp.ToString(), out failureCode);
        }
    }

    public class ProxyResult<TResult>
        : ProxyResult
    {
        private readonly TResult m_result;

        /// <summary>
        /// The cast lets integer codes above the standard range, such as 600 and up, be stored as
        /// an HttpStatusCode.
        /// </summary>
        public ProxyResult(bool success, Int32 statusCode, TResult result)
            : this(success, (HttpStatusCode)statusCode, result)
        {}

        public ProxyResult(bool success, HttpStatusCode statusCode, TResult result)
            : base(success, statusCode)
            => m_result = result;

        public TResult Result
            => m_result;

        /// <summary>
        /// Sets the content on this same instance and returns it, so the call can be chained after
        /// construction.
        /// </summary>
        public ProxyResult<TResult> WithResponseContent(String value)
        {
            ResponseContent = value;
            return this;
        }
    }
}
