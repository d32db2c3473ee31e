/*
 * Tracks the Wi-Fi networks that Android reports as available. RegisterNetworkCallback asks
 * ConnectivityManager for networks with Wi-Fi transport and hands it a MyCallback. The callback's
 * OnAvailable and OnLost add to and remove from the shared static list, and Available returns a
 * copy of that list. Every access to the list locks on the list itself.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Net;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Bridge.WiFiConfiguration
{
	public static class WiFiNetworks
	{
		#region Fields

		private static readonly ExceptionManagerProxy ms_exceptionManager = new ExceptionManagerProxy(typeof(WiFiNetworks));
		private static readonly List<Network>         ms_list             = new List<Network>();

		#endregion

		public static ICollection<Network> Available()
		{
			lock (ms_list)
			{
				// Copying under the lock gives callers a snapshot they can enumerate while
				// callbacks change the list.
				return ms_list.ToArray();
			}
		}

		public static void RegisterNetworkCallback()
		{
			try
			{
				var connMgr = (ConnectivityManager) Application.Context.GetSystemService(Context.ConnectivityService);
				var builder = new NetworkRequest.Builder();
				var request = builder.AddTransportType(TransportType.Wifi).Build();
				var callback = new MyCallback();
				connMgr.RegisterNetworkCallback(request, callback);
			}
			catch (Exception exc)
			{
				// Failures go to the exception manager and are not rethrown.
				ms_exceptionManager.Manage(exc);
			}
		}

		public class MyCallback : ConnectivityManager.NetworkCallback
		{
			public override void OnAvailable(Network network)
			{
				base.OnAvailable(network);
				lock (ms_list)
				{
					ms_list.Add(network);
				}
			}

			public override void OnLost(Network network)
			{
				base.OnLost(network);
				lock (ms_list)
				{
					// Matches by NetworkHandle, not by reference, and removes every entry with
					// that handle.
					ms_list.RemoveWhere(x => x.NetworkHandle == network.NetworkHandle);
				}
			}
		}
	}
}
