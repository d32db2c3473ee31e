/*
 * Turns an HTTP status into short failure text: a frowning prefix plus the numeric code, so
 * NotFound gives ":-( 404".
 */
using System.Net;

namespace QuanoLin.Mobile.Core.Infrastructure
{
    public static class HttpStatusCodeHelper
    {
        #region Constants

        const string k_sad = ":-( ";

        #endregion


        #region Operations

        public static string ToFailureReason(this HttpStatusCode self)
        {
            return k_sad + (int)self;
        }

        #endregion
    }
}
