/*
 * Performs the Wi-Fi configuration flow's HTTP requests over the Wi-Fi Network that
 * DroidNetworkUtils picks, falling back to the default route when none is picked. Each request
 * first asks the helper whether the device is on a Wi-Fi network whose SSID starts with the
 * configured access-point prefix, then wraps the chosen Network in a WiFiNetwork whose
 * OpenConnection binds the URL connection to it. Blocking Java I/O runs on long-running tasks so
 * the public async methods do not block the caller. Failures become result codes, log entries or
 * ExceptionManager calls rather than thrown exceptions.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Net;
using Android.Net.Wifi;
using BrineNex.Mobile.WiFiConfiguration;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Threading;
using Java.Net;
using Java.IO;

namespace QuanoLin.Mobile.Bridge.WiFiConfiguration
{
	public class DroidWebClientImpl : DiagnosableObject, IWebClient
	{
		/// <summary>
		/// Builds the WiFiNetwork every request goes through. When the helper reports no matching
		/// connection, the WiFiNetwork is built from null; otherwise the network lookup runs a
		/// second time and its result is wrapped.
		/// </summary>
		private WiFiNetwork _WiFiNetwork()
		{
			if (!DroidNetworkUtils.IsConnectedToWiFiNetwork(
					    ssid => ssid.StartsWith(Settings._.RemoteGwThermoAccessPointSsid),
					    "192.168.1.1",
					    timeout: 3000,
					    networkIfNotConnectedOrNull: _FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet
			    )
			   )
			{
				return new WiFiNetwork(network: null);
			}


			return new WiFiNetwork(_FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet());
		}

		private Network _FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet()
		{
			// Lollipop and above use the helper's default network source; older versions pass
			// WiFiNetworks.Available as the provider.
			if (DroidVersion.IsAndroidLollipopOrAbove())
			{
				return DroidNetworkUtils.FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet();
			}

			return DroidNetworkUtils.FirstOrDefaultNotCaptiveWiFiNetworkUnableToReachInternet(
				networksProvider: WiFiNetworks.Available);
		}

		private byte[] _DownloadDataImpl(string url, int timeout)
		{
			// The using block disposes the connection on every exit, including the status
			// exception thrown below.
			using (var connection = (HttpURLConnection) _WiFiNetwork().OpenConnection(url))
			{
				connection.ConnectTimeout = timeout;
				connection.ReadTimeout = timeout;
				connection.Connect();
			
				// Any status other than 200 becomes an HttpStatusException, which DownloadData
				// turns into a failed result carrying that status.
				if (connection.ResponseCode != HttpStatus.Ok)
				{
					throw new HttpStatusException((System.Net.HttpStatusCode) (int) connection.ResponseCode);
				}
			
				var responseBuilder = new StringBuilder();
				var streamReader = new BufferedReader(new InputStreamReader(connection.InputStream), 8*1024);
			
				String line;
				// ReadLine strips line terminators and none are added back, so a body of "a\nb"
				// comes back as the bytes of "ab".
				while ((line = streamReader.ReadLine()) != null)
				{
					responseBuilder.Append(line);
				}
			
				var strB = new StringBuilder("Received content:");
				strB.AppendLine();
				strB.AppendLine();
				strB.AppendLine(responseBuilder.ToString());
				Logger.WriteInfo(strB.ToString());
			
				return Encoding.UTF8.GetBytes(responseBuilder.ToString());
			}
		}

		/// <summary>
		/// Carries the HTTP status out of the worker task so DownloadData can report it instead of
		/// a generic error.
		/// </summary>
		private class HttpStatusException : Exception
		{
			public HttpStatusException(System.Net.HttpStatusCode status) : base("HTTP " + (int) status)
			{
				Status = status;
			}

			public System.Net.HttpStatusCode Status { get; }
		}

		#region Implementation of IWebClient

		/// <summary>
		/// Requires an absolute url and a timeout of at least 100 ms, then runs the blocking
		/// download on a long-running task. Success yields OK with the body; a non-200 status
		/// yields that status; any other exception yields InternalServerError with null data.
		/// </summary>
		public async Task<IResultInfo<byte[], System.Net.HttpStatusCode>> DownloadData(string url, int timeout)
		{
			Check.That<PreCondition>()
				.WithId("150619141747").IsTrue(System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
				.WithId("160701181021").IsTrue(timeout >= 100);

			try
			{
				var blob = await Task.Factory.StartNew(() => _DownloadDataImpl(url, timeout), TaskCreationOptions.LongRunning);
				return new ResultInfo<byte[], System.Net.HttpStatusCode>(true, blob, System.Net.HttpStatusCode.OK);
			}
			catch (HttpStatusException exc)
			{
				Logger.WriteError(exc.Message);
				return new ResultInfo<byte[], System.Net.HttpStatusCode>(false, null, exc.Status);
			}
			catch (Exception exc)
			{
				Logger.WriteError(exc.Message);
				return new ResultInfo<byte[], System.Net.HttpStatusCode>(false, null, System.Net.HttpStatusCode.InternalServerError);
			}
		}

		/// <summary>
		/// Reading ResponseCode sends the request; exceptions go to ExceptionManager and are not
		/// rethrown. The connection stays open during the delay because the delay runs inside the
		/// using block.
		/// </summary>
		public async Task _PostDataByQueryStringImpl(string url, int timeout)
		{
			Check.That<PreCondition>()
				.WithId("160704145334").IsTrue(System.Uri.IsWellFormedUriString(url, UriKind.Absolute))
				.WithId("160704145339").IsTrue(timeout >= 100);

			try
			{
				var wifiNetwork = _WiFiNetwork();

				using (var connection = (HttpURLConnection) wifiNetwork.OpenConnection(url))
				{
					connection.ConnectTimeout = timeout;
					connection.ReadTimeout = timeout;
					connection.Connect();

					Logger.WriteInfo($"HTTP {connection.ResponseCode} from \"{url}\"");

					await Task.Delay(timeout); // Giving time for server to retrieve info from GW thermo.
				}
			}
			catch (Exception exc)
			{
				ExceptionManager.Manage(exc);
			}
		}

		/// <summary>
		/// Being async void, the caller cannot await it; completion is tracked by the WorkerPool
		/// session, which the finally block ends whether or not the post fails.
		/// </summary>
		public async void PostDataByQueryString(string url, int timeout)
		{
			var session = WorkerPool.Default.BeginSession();

			await WorkerPool.Default.Run(session, async () =>
			{
				try
				{
					await _PostDataByQueryStringImpl(url, timeout);
				}
				finally
				{
					session.End();
				}
			});

			await session.Task; // In order to capture and manage any potential exception.
		}

		/// <summary>
		/// A timestamp is appended so each ping URL differs. Only statuses 200 to 208 count as
		/// reachable; any exception, including hitting the 1500 ms connect timeout, counts as
		/// unreachable.
		/// </summary>
		private bool _IsInternetReachable()
		{
			try
			{
				var num = UtilsLite.DateTimeConverter.Default.ToInt64(DateTime.UtcNow);
				var url = "http://www.heater-cloud.example/diagnostic/loremipsum?empty=y&rnd=" + num;

				Logger.WriteInfo("Pinging URL " + url);

				var connection = (HttpURLConnection) _WiFiNetwork().OpenConnection(url);
				connection.SetRequestProperty("User-Agent", "Android");
				connection.SetRequestProperty("Connection", "close");
				connection.ConnectTimeout = 1500;
				connection.Connect();

				var responseCode = (int) connection.ResponseCode;

				Logger.WriteInfo("Ping URL returned: HTTP" + responseCode);

				var isReachable = responseCode >= 200 && responseCode <= 208;

				Logger.WriteInfo(isReachable ? "Internet reachable" : "Internet NOT reachable");

				return isReachable;
			}
			catch (Exception exc)
			{
				ExceptionManager.Manage(exc);
				Logger.WriteInfo("Internet NOT reachable");
				return false;
			}
		}

		public Task<bool> IsInternetReachable()
		{
			return Task.Factory.StartNew(_IsInternetReachable, TaskCreationOptions.LongRunning);
		}

		#endregion

		#region Fields

		/// <summary>
		/// Supplies the access-point SSID prefix used to pick the Wi-Fi network.
		/// </summary>
		public readonly Injectable<IWiFiConfigSettings> Settings = new Injectable<IWiFiConfigSettings>();

		#endregion

		/// <summary>
		/// Wraps an optional Android Network; OpenConnection uses it when defined, otherwise logs
		/// and opens the URL on the default route.
		/// </summary>
		public class WiFiNetwork : DiagnosableObject
		{
			#region Fields

			private readonly UtilsLite.Option<Network> m_network;

			#endregion

			public WiFiNetwork(Network network)
			{
				m_network = UtilsLite.Option<Network>.Some(network);
			}

			public Java.Net.URLConnection OpenConnection(string url)
			{
				var urlObj = new Java.Net.URL(url);
				if (!m_network.IsDefined)
				{
					Logger.WriteInfo("Network is NULL");
					return urlObj.OpenConnection();
				}
				return m_network.Value.OpenConnection(urlObj);
			}
		}
	}
}
