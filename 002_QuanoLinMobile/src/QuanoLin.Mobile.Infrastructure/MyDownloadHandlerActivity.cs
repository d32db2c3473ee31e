using System.Collections.Concurrent;

using Android.App;
using Android.Content.PM;

using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Handler of the app's "my.download.https" links (documents that are downloaded rather than shown, e.g. the terms and
    /// conditions): it keeps, per decorated link, the file name under which its document is saved
    /// </summary>
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MyDownloadHandlerActivity : Activity
    {
        private static readonly ConcurrentDictionary<string, string> ms_downloadTitles = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Sets the file name under which the document of the decorated link is downloaded
        /// </summary>
        public static void SetDownloadTitle(string decoratedUrl, string title)
        {
            Check.That<PreCondition>().WithId("261210184501").IsNotNullOrEmpty(decoratedUrl).WithId("261210184502").IsNotNullOrEmpty(title);

            ms_downloadTitles[decoratedUrl] = title;
        }
    }
}
