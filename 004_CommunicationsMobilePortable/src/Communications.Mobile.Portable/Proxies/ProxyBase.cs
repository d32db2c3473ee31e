/*
 * Base for proxies. It holds the injectable REST method factory and URL-encoding helper. It also
 * has encoders for request values: hex of UTF-8 bytes, and a DateTime as whole seconds from a
 * fixed reference.
 */
using System;
using System.Text;
using QuanoLin.Mobile.Communications.Infrastructure;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public abstract class ProxyBase
        : DiagnosableObject
    {
        private static readonly DateTime ms_timeReference = new DateTime(1970, 01, 01);

        public readonly Injectable<IRestMethodFactory> Factory = new Injectable<IRestMethodFactory>();
        public readonly Injectable<IHttpUtils> HttpUtils       = new Injectable<IHttpUtils>();

        public string ToHexEncodedString(string value)
            => Encoding.UTF8.GetBytes(value).ToHexString();

        /// <summary>
        /// Counts seconds from ms_timeReference and casts them to int, which drops fractions. A
        /// value one day and 30.9 seconds after the reference gives 86430.
        /// </summary>
        public int ToInt32EncodedDateTime(DateTime value)
			=> (int)value.Subtract(ms_timeReference).TotalSeconds;

        /// <summary>
        /// Each call creates a new builder around the injected IHttpUtils.
        /// </summary>
        public QueryStringBuilderEx QueryStringBuilder()
			=> new QueryStringBuilderEx(HttpUtils._);
    }
}
