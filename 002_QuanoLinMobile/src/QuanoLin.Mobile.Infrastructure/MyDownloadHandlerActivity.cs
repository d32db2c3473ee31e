using System.Collections.Concurrent;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Handler of the app's "my.download.https" links (documents that are downloaded rather than shown, e.g. the terms and
    /// conditions): it keeps, per decorated link, the file name under which its document is saved, and when a link is followed
    /// downloads the document of its https address under that name, then closes
    /// </summary>
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault }, DataScheme = k_scheme)]
    public class MyDownloadHandlerActivity : Activity
    {
        private const string k_scheme = "my.download.https";

        private static readonly ConcurrentDictionary<string, string> ms_downloadTitles = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Sets the file name under which the document of the decorated link is downloaded
        /// </summary>
        public static void SetDownloadTitle(string decoratedUrl, string title)
        {
            Check.That<PreCondition>().WithId("261210184501").IsNotNullOrEmpty(decoratedUrl).WithId("261210184502").IsNotNullOrEmpty(title);

            ms_downloadTitles[decoratedUrl] = title;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var decoratedUrl = Intent.Data?.ToString();
            string title;
            if (decoratedUrl != null && ms_downloadTitles.TryGetValue(decoratedUrl, out title))
            {
                var url = "https" + decoratedUrl.Substring(k_scheme.Length);

                var request = new DownloadManager.Request(Android.Net.Uri.Parse(url));
                request.SetTitle(title);
                request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, title);
                request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
                ((DownloadManager)GetSystemService(DownloadService)).Enqueue(request);
            }
            Finish();
        }
    }
}
