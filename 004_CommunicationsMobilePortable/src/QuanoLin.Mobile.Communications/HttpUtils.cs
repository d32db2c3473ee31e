/*
 * Percent-encodes a value for use in a URL, turning spaces into plus signs.
 */
using System;
using System.Net;

namespace QuanoLin.Mobile.Communications
{
    public class HttpUtils
        : IHttpUtils
    {
        public String UrlEncode(String value)
            => WebUtility.UrlEncode(value);
    }
}
