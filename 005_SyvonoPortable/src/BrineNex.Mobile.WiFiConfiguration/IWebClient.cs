using System.Net;
using System.Threading.Tasks;
using UtilsLite;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The HTTP client that talks to the gateway over its access point.
    /// </summary>
    public interface IWebClient
    {
        /// <summary>
        /// Returns the response body together with the HTTP status code.
        /// </summary>
        Task<IResultInfo<byte[], HttpStatusCode>> DownloadData(string url, int timeout);

        void PostDataByQueryString(string url, int timeout);
    }
}
