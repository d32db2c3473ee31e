// Stand-in for Android.Net (Android platform): Uri, and a ConnectivityManager that answers as a phone on WiFi with
// internet: connected, and the WiFi network it is on available to callbacks (a new one each time it joins another).
using System;
using System.Collections.Generic;
using QuanoLin.AndroidStandIn;

namespace Android.Net
{
    public enum TransportType
    {
        Wifi = 1,
    }

    public class Uri : Java.Lang.Object
    {
        private readonly string m_text;

        private Uri(string text)
        {
            m_text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        /// <summary>What comes before the first ':' ("https", "quanolin.link"...), or null when there is none.</summary>
        public string Scheme
        {
            get
            {
                int colon = m_text.IndexOf(':');
                return colon > 0 ? m_text.Substring(0, colon) : null;
            }
        }

        public override string ToString()
        {
            return m_text;
        }
    }

    public class Network : Java.Lang.Object
    {
        internal Network(long handle)
        {
            NetworkHandle = handle;
        }

        public long NetworkHandle { get; }

        public Java.Net.URLConnection OpenConnection(Java.Net.URL url)
        {
            return url.OpenConnection();
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo()
        {
        }

        public bool IsConnected
        {
            get { return true; }
        }
    }

    public class NetworkRequest : Java.Lang.Object
    {
        private NetworkRequest()
        {
        }

        public class Builder : Java.Lang.Object
        {
            public Builder AddTransportType(TransportType transportType)
            {
                return this;
            }

            public NetworkRequest Build()
            {
                return new NetworkRequest();
            }
        }
    }

    public class DhcpInfo : Java.Lang.Object
    {
        internal DhcpInfo()
        {
        }

        /// <summary>The gateway's IPv4 address in Android's form (first byte lowest): 192.168.1.1.</summary>
        public int Gateway { get; } = 192 | (168 << 8) | (1 << 16) | (1 << 24);
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        private static readonly object ms_lock = new object();
        private static readonly List<NetworkCallback> ms_callbacks = new List<NetworkCallback>();
        private static Network ms_wifi = new Network(100);

        internal ConnectivityManager()
        {
        }

        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();

        /// <summary>The phone is on a WiFi network: the callback is told it is available, on the UI thread, and told again when it changes.</summary>
        public void RegisterNetworkCallback(NetworkRequest request, NetworkCallback networkCallback)
        {
            lock (ms_lock)
            {
                ms_callbacks.Add(networkCallback);
                var wifi = ms_wifi;
                Host.UiThread.Post(() => networkCallback.OnAvailable(wifi));
            }
        }

        /// <summary>The phone joined another WiFi network (Host.JoinWifi): the callbacks lose the one before and get the new one.</summary>
        internal static void OnWifiChanged()
        {
            lock (ms_lock)
            {
                var lost = ms_wifi;
                var wifi = ms_wifi = new Network(lost.NetworkHandle + 1);
                foreach (var callback in ms_callbacks)
                {
                    Host.UiThread.Post(() =>
                    {
                        callback.OnLost(lost);
                        callback.OnAvailable(wifi);
                    });
                }
            }
        }

        public class NetworkCallback : Java.Lang.Object
        {
            public virtual void OnAvailable(Network network)
            {
            }

            public virtual void OnLost(Network network)
            {
            }
        }
    }
}
