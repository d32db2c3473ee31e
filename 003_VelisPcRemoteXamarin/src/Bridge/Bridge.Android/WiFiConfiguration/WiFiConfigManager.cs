/*
 * Fetches a Wi-Fi configuration as XML from a device over HTTP, parses it into a cached
 * WiFiConfig, and can also send a configuration back as a query string. Download retries
 * _DownloadImpl, which stores either the parsed config with a timestamp from the injected clock,
 * or an empty config with no timestamp. CurrentConfig and CurrentConfigSuccessfullyReadOn expose
 * that shared state, and Clear resets it. Both Download and Upload point the request at the
 * phone's current gateway address. The web client, parser, URL encoder, Wi-Fi manager and clock
 * all come in through Injectable fields.
 */
using BrineNex.Mobile.WiFiConfiguration;
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Communications;
using static UtilsLite.Diagnostics.Check;
using QuanoLin.Mobile.Core;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Bridge.WiFiConfiguration
{
    public class WiFiConfigManager : DiagnosableObject, IWiFiConfigManager
    {
        /// <summary>
        /// Each Injectable is read through its _ member, so each one must be filled in before
        /// Download or Upload runs.
        /// </summary>
        public readonly Injectable<IWebClient> WebClient = new Injectable<IWebClient>();
        public readonly Injectable<IWiFiConfigParser> Parser = new Injectable<IWiFiConfigParser>();
        public readonly Injectable<IHttpUtils> HttpUtils = new Injectable<IHttpUtils>();
        public readonly Injectable<IWiFiManager> WiFiManager = new Injectable<IWiFiManager>();
        public readonly Injectable<UtilsLite.IClock> Clock = new Injectable<IClock>();

        /// <exception cref="ArgumentNullException"><paramref name="url"/> is <see langword="null"/>.</exception>
        private async Task<IResultInfo<Null>> _DownloadImpl(string url, int attemptNo, int timeout)
        {
            // attemptNo is used only in log and failure messages; the retry count is kept by
            // Download.
            Logger.WriteInfo("Downloading WiFi configuration (attempt #{0})".FormatMe(attemptNo));
            IResultInfo<byte[], HttpStatusCode> result;
            try
            {
                result = await WebClient._.DownloadData(url, timeout).ConfigureAwait(false);
                if (!result.Success)
                {
                    var msg = "Cannot download data from {0} (attempt #{1})".FormatMe(url, attemptNo);
                    Logger.WriteWarning(msg);
                    return ResultInfo.Failure(msg);
                }
                Logger.WriteInfo("Downloaded WiFi configuration (attempt #{0})".FormatMe(attemptNo));
            }
            catch (TaskCanceledException)
            {
                var msg = "Timeout downloading WiFi configuration (attempt #{0})".FormatMe(attemptNo);
                Logger.WriteWarning(msg);
                return ResultInfo.Failure(msg);
            }


            // The raw bytes are wrapped in a stream because the parser reads from a Stream.
            var config = Parser._.TryParse(new System.IO.MemoryStream(result.Result));

            if (config == null)
            {
                // On a parse failure the warning includes the whole response, decoded as UTF-8, to
                // help diagnose malformed XML.
                var errorBuilder = new StringBuilder();
                var msg = "Cannot parse WiFi configuration (attempt #{0})".FormatMe(attemptNo);
                errorBuilder.AppendLine(msg);
                errorBuilder.AppendLine();
                errorBuilder.AppendLine(Encoding.UTF8.GetString(result.Result));

                Logger.WriteWarning(errorBuilder.ToString());
                // A failed parse leaves an empty config with a null timestamp, not the previous
                // one, so earlier data is not reported as current.
                m_currentConfig = new WiFiConfig();
                m_currentConfigSuccessfullyReadOn = null;
                return ResultInfo.Failure(msg);
            }
            m_currentConfig = config;

            m_currentConfigSuccessfullyReadOn = Clock._.UtcNow;

            return ResultInfo.Success();
        }
        public async Task<IResultInfo<Null>> Download(string url, int maxAttempts = 3, int timeout = 5000)
        {
            // Both preconditions run before the URL is rewritten, so the URL must be absolute even
            // though its host is replaced.
            Check.That<PreCondition>().WithId("160630081049").IsNotNullOrEmpty(url);
            Check.That<PreCondition>().WithId("160630081053").IsTrue(Uri.IsWellFormedUriString(url, UriKind.Absolute));
            var gwIp = WiFiManager._.CurrentGateway();
            // UriBuilder swaps only the host and keeps the scheme, port, path and query, so the
            // request goes to the current gateway.
            if (IpAddress.Parse(gwIp).IsValid)
                url = new UriBuilder(url) { Host = gwIp }.ToString();

            // Arguments are clamped rather than rejected: maxAttempts 0 gives one attempt, and a
            // timeout of 500 ms becomes 1000 ms.
            if (maxAttempts < 1)
                maxAttempts = 1;
            if (timeout < 1000)
                timeout = 1000;

            // This value is returned only if no attempt runs, which the clamp above rules out.
            var lastResult = ResultInfo.Failure();

            for (int i = 0; i < maxAttempts; i++)
            {
                var attemptNo = i + 1;

                // Attempts run one after another. With maxAttempts 3 and a first success, only one
                // request is made; if all three fail, the third failure is returned.
                lastResult = await _DownloadImpl(url, attemptNo, timeout).ConfigureAwait(false);
                if (lastResult.Success)
                    return ResultInfo.Success();
            }

            return lastResult;
        }

        public void Upload(string url, WiFiConfig config, bool isHiddenNetwork)
        {
            Check.That<PreCondition>().WithId("160630080948").IsNotNullOrEmpty(url);
            Check.That<PreCondition>().WithId("160630081002").IsTrue(Uri.IsWellFormedUriString(url, UriKind.Absolute));
            Check.That<PreCondition>().WithId("150619145346").IsNotNull(config);
            Check.That<PreCondition>().WithId("150619145405").IsTrue(config.IsValid());

            // The authentication mode is chosen for the configured SSID value and drives both the
            // Auth and IbssAuth parameters.
            var wifiAuth = config.AuthFor(config.Ssid.Value);

            // For a hidden network the auth code is converted with the WEP auth setting; otherwise
            // the enum value is sent as is.
            int auth = isHiddenNetwork ? (int)wifiAuth.ToHidden(config.WepAuth.Value) : (int)wifiAuth;
            int ibssAuth = 0;

            // IbssAuth carries the WEP auth value only when the mode is WEP, and 0 for every other
            // mode.
            if (wifiAuth == eWiFiAuth.WEP)
                ibssAuth = (int)config.WepAuth.Value;

            string query;
            // Every value added to the query is encoded through the injected HttpUtils.
            var query1 = new UtilsLite.Web.QueryStringBuilder((s) => HttpUtils._.UrlEncode(s));

            query1.AddOrReplace("KEY", config.Key);
            query1.AddOrReplace("SSID", config.Ssid);
            query1.AddOrReplace("PWD", config.EncodePasswordIfNeeded());

            if (config.Dhcp.Value == eWiFiDhcp.Static)
            {
                query1.AddOrReplace("IP", config.IpConfig.Address.ToString());
                query1.AddOrReplace("MASK", config.IpConfig.NetworkMask.ToString());
                query1.AddOrReplace("GW", config.IpConfig.Gateway.ToString());
                query1.AddOrReplace("DNS", config.IpConfig.Dns.ToString());
            }
            else
            {
                // With DHCP the address keys are still sent, but with empty values, so the query
                // has the same set of keys in both modes.
                query1.AddOrReplace("IP", string.Empty);
                query1.AddOrReplace("MASK", string.Empty);
                query1.AddOrReplace("GW", string.Empty);
                query1.AddOrReplace("DNS", string.Empty);
            }

            query1.AddOrReplace("Dhcp", (int)config.Dhcp.Value);
            query1.AddOrReplace("IbssAuth", ibssAuth);
            query1.AddOrReplace("Auth", auth);
            query1.AddOrReplace("Mode", 1);
            query1.AddOrReplace("confirm", "GO!");

            {
                query = query1.ToString();
            }

            var gwIp = WiFiManager._.CurrentGateway();
            if (gwIp != null)
            {
                url = new UriBuilder(url) { Host = gwIp }.ToString();
            }

            // The query string is appended directly to the rewritten URL.
            var fullUrl = url + query;

            // The attempt number is always logged as 1, because Upload makes a single request.
            Logger.WriteInfo("Uploading WiFi configuration {0} (attempt #{1})".FormatMe(url, 1));

            // The post uses a fixed 3000 ms timeout, and Upload returns without reporting the
            // outcome.
            WebClient._.PostDataByQueryString(fullUrl, 3000);
        }

        private WiFiConfig m_currentConfig;
        /// <summary>
        /// Returns Clone() rather than the stored instance, or a new empty config when nothing has
        /// been downloaded or after Clear.
        /// </summary>
        public WiFiConfig CurrentConfig
        {
            get
            {
                if (m_currentConfig == null)
                    return new WiFiConfig();

                return m_currentConfig.Clone();
            }
        }

        private DateTime? m_currentConfigSuccessfullyReadOn;
        public DateTime? CurrentConfigSuccessfullyReadOn { get { return m_currentConfigSuccessfullyReadOn; } }

        /// <summary>
        /// After Clear, CurrentConfig returns a fresh empty config and the timestamp reads null,
        /// just as before any download.
        /// </summary>
        public void Clear()
        {
            m_currentConfig = null;
            m_currentConfigSuccessfullyReadOn = null;
        }
    }
}
