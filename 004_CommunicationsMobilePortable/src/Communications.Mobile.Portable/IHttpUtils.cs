/*
 * Contract for URL-encoding a string; ProxyBase passes it to its query-string builder.
 */
using System;

namespace QuanoLin.Mobile.Communications
{
    public interface
    IHttpUtils
    {
        String UrlEncode(String value);
    }
}
