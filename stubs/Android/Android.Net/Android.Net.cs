// Stand-in for Android.Net (Android platform): Uri, and a ConnectivityManager that answers as a phone on WiFi with
// internet: connected, and one WiFi network available to callbacks.
using System;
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
        private static readonly Network ms_wifi = new Network(100);

        internal ConnectivityManager()
        {
        }

        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();

        /// <summary>The phone is on a WiFi network: the callback is told it is available, on the UI thread.</summary>
        public void RegisterNetworkCallback(NetworkRequest request, NetworkCallback networkCallback)
        {
            Host.UiThread.Post(() => networkCallback.OnAvailable(ms_wifi));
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
