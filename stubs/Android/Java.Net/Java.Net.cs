// Stand-in for Java.Net (Xamarin.Android's Java binding): URL and HttpURLConnection, doing a real HTTP GET with .NET's HttpClient
// (through the phone's http_proxy setting, when it has one), naming the WiFi network the phone sends it over (X-Wifi-Network).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using QuanoLin.AndroidStandIn;

namespace Java.Net
{
    public enum HttpStatus
    {
        Ok = 200,
    }

    public class URL : Java.Lang.Object
    {
        private readonly string m_spec;

        public URL(string spec)
        {
            m_spec = spec;
        }

        public URLConnection OpenConnection()
        {
            return new HttpURLConnection(this);
        }

        public override string ToString()
        {
            return m_spec;
        }
    }

    public abstract class URLConnection : Java.Lang.Object
    {
        protected URLConnection(URL url)
        {
            Url = url;
        }

        public URL Url { get; }

        public int ConnectTimeout { get; set; }

        public int ReadTimeout { get; set; }

        public abstract void Connect();

        public abstract Stream InputStream { get; }

        public abstract void SetRequestProperty(string key, string value);
    }

    public class HttpURLConnection : URLConnection
    {
        private readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
        private HttpResponseMessage m_response;
        private byte[] m_body;

        public HttpURLConnection(URL url) : base(url)
        {
        }

        public override void SetRequestProperty(string key, string value)
        {
            m_headers[key] = value;
        }

        public override void Connect()
        {
            if (m_response != null)
            {
                return;
            }
            // The connect and read timeouts are added into one limit, and 0 gives HttpClient's 100
            // seconds; Java keeps them apart and treats 0 as no limit.
            int timeout = Math.Max(ConnectTimeout, 0) + Math.Max(ReadTimeout, 0);
            using (var client = new HttpClient { Timeout = timeout > 0 ? TimeSpan.FromMilliseconds(timeout) : TimeSpan.FromSeconds(100) })
            {
                var request = new HttpRequestMessage(HttpMethod.Get, Url.ToString());
                request.Headers.Add("X-Wifi-Network", Host.ConnectedWifi);
                foreach (var header in m_headers)
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                m_response = client.Send(request);
                m_body = m_response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            }
        }

        public HttpStatus ResponseCode
        {
            get
            {
                Connect();
                return (HttpStatus)(int)m_response.StatusCode;
            }
        }

        /// <summary>
        /// Gives the body for any status here; Java's getInputStream throws for a status of 400 and
        /// up.
        /// </summary>
        public override Stream InputStream
        {
            get
            {
                Connect();
                return new MemoryStream(m_body);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_response != null)
            {
                m_response.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
