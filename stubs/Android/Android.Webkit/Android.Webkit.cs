// Stand-in for Android.Webkit (Android platform): a WebView that loads nothing; it keeps its URL and tells its client
// the page started and finished, on the UI thread, as a loaded page would.
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using QuanoLin.AndroidStandIn;

namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1,
    }

    public interface IDownloadListener
    {
        void OnDownloadStart(string url, string userAgent, string contentDisposition, string mimetype, long contentLength);
    }

    public sealed class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }

        public bool LoadWithOverviewMode { get; set; }

        public bool UseWideViewPort { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return false;
        }
    }

    public class WebView : ViewGroup
    {
        private WebViewClient m_client = new WebViewClient();

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public IDownloadListener DownloadListener { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            m_client = client ?? new WebViewClient();
        }

        public void SetDownloadListener(IDownloadListener listener)
        {
            DownloadListener = listener;
        }

        public void LoadUrl(string url)
        {
            Url = url;
            // Both callbacks run in one posted step and no load is tried, so OnReceivedError is
            // never raised, unlike Android, which reports a failed load through it.
            Host.UiThread.Post(() =>
            {
                m_client.OnPageStarted(this, url, null);
                m_client.OnPageFinished(this, url);
            });
        }
    }
}
