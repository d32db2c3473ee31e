/*
 * Hosts a WebView that is started either with a plain URL or, for GDPR, with the manage-account
 * URL plus a flag that blocks the back key. The nested MyWebViewClient keeps every navigation
 * inside the view. It records the URL of the page that started loading and shows a progress bar
 * until a page finishes. On each finished page it ignores two list pages. In GDPR mode it then
 * asks the account service whether the terms were accepted; if they were, it marks the most recent
 * stored login and restarts the main activity as root. Otherwise it reloads when the finished URL
 * differs from the started one, ignoring scheme and port. Downloads are passed to the system
 * DownloadManager.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;



namespace QuanoLin.Mobile {

    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WebViewActivity : Infrastructure.FragmentActivityBase, IDownloadListener
    {
        //INITIALISATION
        public class IntentKeys
        {
            /// <summary>
            /// Extra names written by the start methods and read back by OnCreate and _IsGdpr; the
            /// names used when writing and reading must match.
            /// </summary>
            public static string Url = "Url";
            public static string Gpdr= "Gpdr";
        }
        static readonly Injectable<IAppSettings>        ms_appSettings  = new Injectable<IAppSettings>();
        static readonly Injectable<ReadOnlyAppState>    ms_appState     = new Injectable<ReadOnlyAppState>();
        /// <summary>
        /// A null context or an empty URL fails its precondition check before any intent is built.
        /// </summary>
        public static void StartMe(Context context, string url)
        {
            UtilsLite.Diagnostics.Check.That<PreCondition>()
                .WithId(             "151203110027")
                .IsNotNull(context);
            UtilsLite.Diagnostics.Check.That<PreCondition>()
                .WithId(             "151203110121")
                .IsNotNullOrEmpty(url);

            var intent = new Intent(context, typeof(WebViewActivity));
            intent.PutExtra(IntentKeys.Url, url);
            context.StartActivity(intent);
        }
        /// <summary>
        /// The URL comes from app settings and the current app options; the Gpdr flag later blocks
        /// the back key and turns on the account check in the web client.
        /// </summary>
        public static void StartMeForGdpr(Context context)
        {
            UtilsLite.Diagnostics.Check.That<PreCondition>()
                .WithId(             "151203110027")
                .IsNotNull(context);

            var intent = new Intent(context, typeof(WebViewActivity));
            intent.PutExtra(IntentKeys.Url,  ms_appSettings.Value.ManageAccountUrl(ms_appState.Value.AppOptions, true));
            intent.PutExtra(IntentKeys.Gpdr, true);
            context.StartActivity(intent);
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.webview_layout);
            var url = Intent.GetStringExtra(IntentKeys.Url);

            (FindViewById<Button>(Resource.Id.ivBack)).Click += (o, e) => OnBackPressed();

            var wv = FindViewById<WebView>(Resource.Id.webview1);
            // JavaScript is enabled so the page's scripts run. Wide viewport plus overview mode
            // makes WebView honour the page's viewport and fit its content to the screen width.
            wv.Settings.JavaScriptEnabled     = true;
            wv.Settings.UseWideViewPort       = true;
            wv.Settings.LoadWithOverviewMode  = true;
            // The GDPR flag is copied into the context once here; the client reads it on every
            // finished page.
            var ctx = new MyWebViewClientContext
            {
                AcceptingGdprTermsAndsConds = _IsGdpr,
            };
            wv.SetWebViewClient(new MyWebViewClient(ctx));
            // The activity itself receives download requests through IDownloadListener.
            wv.SetDownloadListener(this);
            wv.LoadUrl(url);

            FindViewById<LinearLayout>(Resource.Id.title).Visibility = ViewStates.Visible;
        }

        //BEHAVIORS
        bool _IsGdpr =>
            Intent.GetBooleanExtra(IntentKeys.Gpdr, false);


        protected override bool _RequiresAuthentication => false;


        public override void OnBackPressed()
        {
            // In GDPR mode the back key does nothing; the only exit this file provides is the
            // client starting the main activity after the terms are accepted.
            if (_IsGdpr)
                return;
            base.OnBackPressed();
        }

        public void OnDownloadStart(string url, string userAgent, string contentDisposition, string mimetype, long contentLength)
        {
            // The file is queued with the system download manager, with a notification shown while
            // it runs and after it completes; media scanning of the result is allowed.
            var request = new DownloadManager.Request(Android.Net.Uri.Parse(url));
            request.AllowScanningByMediaScanner();
            request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
            var dm = (DownloadManager)GetSystemService(Context.DownloadService);
            dm.Enqueue(request);

            var viewIntent = new Intent("android.intent.action.OPEN_DOCUMENT");
            viewIntent.AddCategory("android.intent.category.OPENABLE");

            // The toast appears as soon as the request is queued, not when the download finishes.
            MessageBox.ShowToast(this, Resources.GetString(Resource.String.DOWNLOADSTARTED));
        }


        #region private classes

        //  MyWebViewCliente
        public class MyWebViewClientContext
        {
            public bool AcceptingGdprTermsAndsConds { get; set; }
        }
        public class MyWebViewClient : WebViewClient
        {
            static readonly LoggerProxy             ms_logger = new LoggerProxy(typeof(MyWebViewClient));
            static readonly ExceptionManagerProxy   ms_exceptionManager = new ExceptionManagerProxy(typeof(MyWebViewClient));

            readonly MyWebViewClientContext m_ctx;
            /// <summary>
            /// URL passed to the latest OnPageStarted, or to the latest reload; OnPageFinished
            /// compares the finished URL against it.
            /// </summary>
            string                          m_url;


            readonly Injectable<IMessageBox>                m_messageBox    = new Injectable<IMessageBox>();
            readonly Injectable<IAccountProxy>              m_accountProxy  = new Injectable<IAccountProxy>();
            readonly Injectable<ReadOnlyAppState>           m_appState      = new Injectable<ReadOnlyAppState>();
            readonly Injectable<Entities.Repos.IDatabase>   m_database      = new Injectable<Entities.Repos.IDatabase>();

            public MyWebViewClient(MyWebViewClientContext ctx)
            {
                UtilsLite.Diagnostics.Check.That<PreCondition>()
                    .WithId("180530183247")
                    .IsNotNull(ctx);

                m_ctx = ctx;
            }
            [Obsolete("deprecated")]
            public override bool ShouldOverrideUrlLoading(WebView webView, string url)
            {
                // Loading every URL into this same view and returning true keeps links from
                // opening in an external browser.
                webView.LoadUrl(url);      
                return true;
            }
            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
                ms_logger.WriteInfo("OnPageStarted: " + url);
                m_url = url;
                // Assumes the view is hosted by an activity whose layout contains progress_bar, as
                // this activity's layout does.
                var activity = (Activity)view.Context;
                activity.FindViewById<ProgressBar>(Resource.Id.progress_bar).Visibility = ViewStates.Visible;
            }

            private static bool _IsSyncfusionMobileTransferPage(string url)
            {
                // Case-insensitive substring match, done by upper-casing both sides; for example
                // ".../geoname/countrylist4mobile?lang=x" matches.
                var upper = url.ToUpper();
                if (upper.Contains("Geoname/CountryList4Mobile".ToUpper()))
                    return true;
                if (upper.Contains("Language/List4Mobile".ToUpper()))
                    return true;
                return false;
            }

            public override async void OnPageFinished(WebView view, string url)
            {
                ms_logger.WriteInfo("OnPageFinished: " + url);
                var activity = (Activity)view.Context;
                try
                {
                    base.OnPageFinished(view, url);

                    // For these pages the bar is hidden and both the GDPR check and the redirect
                    // check are skipped.
                    if (_IsSyncfusionMobileTransferPage(url))
                    {
                        activity.FindViewById<ProgressBar>(Resource.Id.progress_bar).Visibility = ViewStates.Gone;
                        return;
                    }

                    //  check if page redirected back to login page
                    //  this is valid in all cases but GDPR terms and conditions acceptance
                    var ub = new UriBuilder(url)
                    {
                        Scheme = Uri.UriSchemeHttp,
                        Port = 80,
                    };
                    var ubExpected = new UriBuilder(m_url)
                    {
                        Scheme = Uri.UriSchemeHttp,
                        Port = 80,
                    };
                    
                    // Runs on every finished page in GDPR mode, before the redirect check.
                    if (m_ctx.AcceptingGdprTermsAndsConds)
                    {
                        try {
                            var cts = new CancellationTokenSource().WithTimeout(10000);
                            var gdpr = await m_accountProxy.Value.GetMyAccount(
                                m_appState.Value.AuthToken,
                                cts.Token);
                            // If the call fails or the terms are still unaccepted, the code falls
                            // through to the redirect check.
                            if (gdpr.Success &&
                                gdpr.Result.AcceptTermsAndCondsOfGdpr)
                            {
                                // The local login record is updated before the main activity
                                // starts, so the stored state reflects the acceptance.
                                var login = m_database.Value.Logins.TryGetMostRecent();
                                login.AcceptTermsAndCondsOfGdpr = true;
                                m_database.Value.Logins.AddOrUpdate(login);
                                // Returns without hiding the progress bar, because the main
                                // activity is now started as root.
                                MainActivity.StartAsRoot(activity, m_appState.Value.CurrentGatewayId, m_database.Value);
                                return;
                            }
                        } catch (Exception ex) {
                            // The error goes to the exception manager and handling of this page
                            // stops; the redirect check is skipped and the progress bar stays
                            // visible.
                            ms_exceptionManager.Manage(ex);
                            return;
                        }                        
                    }

                    // On a mismatch the finished URL becomes the expected one and is loaded again,
                    // so the next finish of that URL compares equal and hides the bar.
                    if (ub.ToString() != ubExpected.ToString())
                    {
                        ms_logger.WriteInfo($"Expected Url: \"{m_url}\"" +
                            $"\nLoaded Url: \"{url}\"");
                        m_url = url;
                        view.LoadUrl(url);
                        return;
                    }

                    // The progress bar is hidden here only when the finished and expected URLs
                    // match.
                    activity.FindViewById<ProgressBar>(Resource.Id.progress_bar).Visibility = ViewStates.Gone;
                }
                catch (Exception ex)
                {
                    // Any other failure hides the bar and shows the generic server error dialog.
                    ms_exceptionManager.Manage(ex);
                    activity.FindViewById<ProgressBar>(Resource.Id.progress_bar).Visibility = ViewStates.Gone;
                    m_messageBox.Value.ShowError(activity, activity.Resources.GetString(Resource.String.SQLSERVERERROR));
                }
            }

            [Obsolete("deprecated")]
            public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
            {
                // For any load error, this older overload shows the generic error; a failure while
                // showing the error is passed to the exception manager.
                base.OnReceivedError(view, errorCode, description, failingUrl);
                try
                {
                    var activity = (Activity)view.Context;
                    m_messageBox.Value.ShowError(activity, activity.Resources.GetString(Resource.String.SQLSERVERERROR));
                }
                catch (Exception ex)
                {
                    ms_exceptionManager.Manage(ex);
                }
            }
        }

        #endregion
    }
}
