/*
 * Wraps Android's WifiManager for the Wi-Fi configuration flow: reading the current SSID, gateway
 * address and gateway MAC, scanning for networks, joining an open access point and reconnecting to
 * a saved one. Scanning is split across two calls: ScanWiFiNetworks registers an
 * OreoWiFiScanReceiver once and starts a scan, and on the scan-results broadcast the receiver
 * calls EndScanWiFiNetworks on the injected IWiFiManager, which fills Networks and completes the
 * shared task source. TerminateWiFiScan unregisters that receiver. Several methods treat an empty
 * CurrentSsid as not connected and return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using BrineNex.Mobile.WiFiConfiguration;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using Application = Android.App.Application;

namespace QuanoLin.Mobile.Bridge.WiFiConfiguration
{
	/// <summary>
	/// Forwards the scan-results broadcast to EndScanWiFiNetworks; exceptions are managed here so
	/// none escape OnReceive.
	/// </summary>
	public class OreoWiFiScanReceiver : BroadcastReceiver
	{
		private static readonly ExceptionManagerProxy ms_exceptionManager = new ExceptionManagerProxy(typeof (OreoWiFiScanReceiver));

		public readonly Injectable<IWiFiManager> WiFiManager = new Injectable<IWiFiManager>();

		public override void OnReceive(Context context, Intent intent)
		{
			try
			{
				WiFiManager._.EndScanWiFiNetworks();
			}
			catch (Exception exc)
			{
				ms_exceptionManager.Manage(exc);
			}
		}
	}

	public class WiFiManager : DiagnosableObject, IWiFiManager, IDroidWiFiManager
	{
		public WiFiManager()
		{
			m_context = Application.Context;
		}

		private Android.Net.Wifi.WifiManager _DroidWifiManager
		{
			get { return (Android.Net.Wifi.WifiManager) m_context.GetSystemService(Context.WifiService); }
		}

		/// <summary>
		/// Trims, then drops at most one leading and one trailing double quote, matching the
		/// quoting applied when a network is added: "\"Home\"" becomes Home, and null becomes an
		/// empty string.
		/// </summary>
		private static string _RemoveWrappingQuotes(string value)
		{
			value = (value ?? string.Empty).Trim();

			if (value.StartsWith("\""))
			{
				value = value.Substring(1, value.Length - 1);
			}

			if (value.EndsWith("\""))
			{
				value = value.Substring(0, value.Length - 1);
			}

			return value;
		}

		/// <summary>
		/// Returns an empty string when Wi-Fi is disabled; other methods use that empty value as
		/// the not-connected signal.
		/// </summary>
		public string CurrentSsid()
		{
			var wifiManager = _DroidWifiManager;

			if (!wifiManager.IsWifiEnabled)
			{
				return string.Empty;
			}

			return _RemoveWrappingQuotes((wifiManager.ConnectionInfo.SSID ?? string.Empty).Trim());
		}

		private static bool _IsOreoOrAbove
		{
			get { return Build.VERSION.SdkInt >= BuildVersionCodes.O; }
		}

		public string CurrentGateway()
		{
			// On Oreo and above a fixed address is returned without querying DHCP; below, an empty
			// SSID yields null.
			if (_IsOreoOrAbove)
			{
				return "192.168.1.1";
			}
			if (CurrentSsid() == string.Empty)
			{
				return null;
			}

			try
			{
				var wifiManager = _DroidWifiManager;

				// A zero gateway is re-read every 50 ms; wait reaches 1050 after 21 sleeps, about
				// 1.05 s, then the loop gives up and the last value, possibly still zero, is
				// formatted.
				var gatewayIp = wifiManager.DhcpInfo.Gateway;
				var wait = 0;
				while (gatewayIp == 0)
				{
					wait += 50;
					Thread.Sleep(50);
					gatewayIp = wifiManager.DhcpInfo.Gateway;
					if (wait > 1000)
					{
						break;
					}
				}

				// The integer's four bytes are joined with dots to form the dotted address.
				return ByteConverter.HostEndian.FromInt32(gatewayIp).ToCommaSeparatedString(".");
			}
			catch (Exception exc)
			{
				ExceptionManager.Manage(exc);
				return null;
			}
		}

		/// <summary>
		/// Stays null until the first scan result arrives.
		/// </summary>
		public IEnumerable<string> Networks { get; private set; }

		public void EndScanWiFiNetworks()
		{
			var scanResults = _DroidWifiManager.ScanResults;

			Networks = scanResults.Select(x => x.Ssid).ToArray();

			var strB = new System.Text.StringBuilder("+++ WIFI NETWORKS +++");
			strB.AppendLine();

			var lines = Networks.Select(x => x + "|" + Encoding.UTF8.GetBytes(x).ToHexString(isUpperCase: true) + "|");
			foreach (var line in lines)
			{
				strB.AppendLine(line);
			}

			Logger.WriteInfo(strB.ToString());

			// TrySetResult tolerates an already completed source, so extra broadcasts or a prior
			// failed start do not throw.
			m_tcs.TrySetResult(0);
		}

		public Task ScanWiFiNetworks()
		{
			// Each call replaces the task source, so the next broadcast completes only the latest
			// scan's task.
			WiFiScanFailed = false;

			m_tcs = new TaskCompletionSource<int>();

			if (m_receiver == null)
			{
				m_receiver = new OreoWiFiScanReceiver();
				var filter = new IntentFilter();
				filter.AddAction(Android.Net.Wifi.WifiManager.ScanResultsAvailableAction);
				Application.Context.RegisterReceiver(m_receiver, filter);
			}

			// If the scan cannot start, the task completes at once with WiFiScanFailed set, so
			// awaiting callers must check that flag; Networks keeps its previous value.
			var scanStarted = _DroidWifiManager.StartScan();
			if (!scanStarted)
			{
				WiFiScanFailed = true;
				m_tcs.TrySetResult(0);
			}

			return m_tcs.Task;
		}

		public bool ConnectToRemoteGwThermoAccessPoint(string ssid)
		{
			Check.That<PreCondition>()
				.WithId("170622124037").IsNotNullOrEmpty(ssid)
				.WithId("170622124051").IsTrue(ssid.StartsWith(WiFiConfigSettings._.RemoteGwThermoAccessPointSsid));

			try
			{
				var wifiManager = _DroidWifiManager;

				// Saved networks are matched by unquoted SSID; an unknown SSID is added as an open
				// network with no key management, and the configuration is saved before enabling.
				// A true result only means no exception was raised.
				var configuredNetwork = wifiManager.ConfiguredNetworks.FirstOrDefault(x => _RemoveWrappingQuotes(x.Ssid) == ssid);
				int networkId;

				if (configuredNetwork == null)
				{
					var wifiConfig = new WifiConfiguration
					                 {
						                 Ssid = ssid.SurroundWith(eSurroundSimbol.DoubleQuote)
					                 };
					wifiConfig.AllowedKeyManagement.Set((int) KeyManagementType.None);
					networkId = wifiManager.AddNetwork(wifiConfig);
					wifiManager.SaveConfiguration();
				}
				else
				{
					networkId = configuredNetwork.NetworkId;
				}

				wifiManager.EnableNetwork(networkId, attemptConnect: true);

				return true;
			}
			catch (Exception exc)
			{
				ExceptionManager.Manage(exc);
				return false;
			}
		}

		private static string _CleanMacAddress(string macAddress)
		{
			return (macAddress ?? string.Empty).Replace(":", string.Empty)
			                                   .Replace("-", string.Empty);
		}

		/// <summary>
		/// Valid means non-blank after removing colons and dashes, and not the placeholder value
		/// checked below.
		/// </summary>
		private static bool _IsValidMacAddress(string macAddress)
		{
			var cleanMacAddress = _CleanMacAddress(macAddress);

			if (cleanMacAddress.IsNullOrBlank(trim: true))
			{
				return false;
			}
			if (cleanMacAddress == "020000000000") // Test MAC Address maybe returned if "location service" is disabled.
			{
				return false;
			}

			return true;
		}

		public string CurrentGatewayMacAddress()
		{
			var wifiManager = _DroidWifiManager;

			if (CurrentSsid() == string.Empty)
			{
				return null;
			}

			var macAddress = wifiManager.ConnectionInfo.BSSID;
			Logger.WriteInfo("Gateway MAC: " + macAddress);
			var wait = 0;
			// Polls BSSID every 50 ms for about 1.05 s, logging each read, and returns null if it
			// never becomes valid.
			while (!_IsValidMacAddress(macAddress))
			{
				wait += 50;
				Thread.Sleep(50);
				macAddress = wifiManager.ConnectionInfo.BSSID;
				Logger.WriteInfo("Gateway MAC: " + macAddress);
				if (wait > 1000)
				{
					break;
				}
			}

			if (!_IsValidMacAddress(macAddress))
			{
				return null;
			}

			return macAddress;
		}

		public void EnableWiFi(bool enabled)
		{
			_DroidWifiManager.SetWifiEnabled(enabled);
		}

		public bool IsWiFiEnabled()
		{
			return _DroidWifiManager.IsWifiEnabled;
		}

		/// <summary>
		/// Blank input does nothing, and an SSID with no saved configuration is ignored.
		/// </summary>
		public void RestoreConnectionToSsid(string ssid)
		{
			if (ssid.IsNullOrBlank(trim: true))
			{
				return;
			}

			ssid = ssid.Trim();

			var wifiManager = _DroidWifiManager;

			var configuredNetwork = wifiManager.ConfiguredNetworks.FirstOrDefault(x => _RemoveWrappingQuotes(x.Ssid) == ssid);
			if (configuredNetwork != null)
			{
				wifiManager.EnableNetwork(configuredNetwork.NetworkId, attemptConnect: true);
			}
		}

		/// <summary>
		/// The field is cleared before unregistering so a later ScanWiFiNetworks registers a new
		/// receiver.
		/// </summary>
		public void TerminateWiFiScan()
		{
			if (m_receiver != null)
			{
				var receiver = m_receiver;
				m_receiver = null;
				Application.Context.UnregisterReceiver(receiver);
			}
		}

		public bool WiFiScanFailed { get; private set; }

		#region Fields

		public readonly Injectable<IWiFiConfigSettings> WiFiConfigSettings = new Injectable<IWiFiConfigSettings>();

		/// <summary>
		/// Shared by ScanWiFiNetworks and EndScanWiFiNetworks; this initial instance is completed
		/// only if a broadcast arrives before any scan starts.
		/// </summary>
		private TaskCompletionSource<int> m_tcs = new TaskCompletionSource<int>();
		private readonly Context m_context;
		private OreoWiFiScanReceiver m_receiver;

		#endregion
	}
}
