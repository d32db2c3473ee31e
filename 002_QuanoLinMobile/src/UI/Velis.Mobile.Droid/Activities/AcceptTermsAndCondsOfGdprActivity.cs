/*
 * Shows the GDPR terms screen for the current gateway and records the user's acceptance on the
 * server. OnCreate picks a country code, builds the localized terms and privacy-policy links with
 * their scheme swapped to my.download.https, and gives MyDownloadHandlerActivity a
 * country-specific PDF title for each link. It then wires two buttons. Accept calls the auth
 * service with the stored auth token and, on success, restarts the main screen as root for the
 * current gateway. The other button opens the GDPR web view and closes this screen, and the device
 * back key does nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

using BrineNex.Common.Communications.Models;

using Java.Lang;

using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Threading;

using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;

namespace QuanoLin.Mobile
{
	[Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
	public class AcceptTermsAndCondsOfGdprActivity : FragmentActivityBase
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// An empty gateway id is logged as the app having been killed, and OnCreate stops here
			// before any layout or handler is set.
			if (AppState.CurrentGatewayId.IsNullOrBlank())
			{
				Logger.WriteWarning("App was killed by Android");
				return;
			}

			var login = Database._.Logins.TryGetMostRecent();

			string countryCode = login.CountryCode;
			// The country code comes from the most recent login; when that is blank it falls back
			// to the plant location's country, and to the fixed "IT" when the plant has no
			// location at all.
			if (login.CountryCode.IsNullOrBlank())
			{
				var plant = Database._.Plants.Get(AppState.CurrentGatewayId);
				countryCode = plant.Location != null ? plant.Location.CountryCode : "IT";
			}

			// Both URLs depend on the app options and the chosen country code.
			string termsAndCondUrl = AppSettings.TermsAndConditionsUrl(AppState.AppOptions, countryCode);
			string privacyPolicyUrl = AppSettings.PrivacyPolicyUrl(AppState.AppOptions, countryCode);

			SetContentView(Resource.Layout.AcceptTermsAndCondsOfGdpr);

			{
				textView2.Text = Resources.GetText(Resource.String.TermAndCondsOfGdpr).FormatMe(AppSettings.ServiceName);
				textView5.Text = Resources.GetText(Resource.String.ReadAndAcceptTermAndCondsOfGdpr).FormatMe(AppSettings.ServiceName);

				var termsAndCondUrlBuilder = new UriBuilder(termsAndCondUrl);
				// Only the scheme is replaced; the host, path and query of the configured URL are
				// kept.
				termsAndCondUrlBuilder.Scheme = "my.download.https";

				var termsAndCondDecoratedUrl = termsAndCondUrlBuilder.Uri.ToString();

				// The title is registered against the decorated URL string and named after the
				// country, e.g. TermsAndConditions_IT.pdf for country IT.
				MyDownloadHandlerActivity.SetDownloadTitle(termsAndCondDecoratedUrl, "TermsAndConditions_{0}.pdf".FormatMe(countryCode));

				var privacyUrlBuilder = new UriBuilder(privacyPolicyUrl);
				privacyUrlBuilder.Scheme = "my.download.https";

				var privacyDecoratedUrl = privacyUrlBuilder.Uri.ToString();

				MyDownloadHandlerActivity.SetDownloadTitle(privacyDecoratedUrl, "PrivacyPolicy_{0}.pdf".FormatMe(countryCode));

				// The href is the builder's own string, so it already carries the replaced scheme.
				var htmlOfTermsAndCond = "<a href='{0}'>{1}</a>".FormatMe(termsAndCondUrlBuilder, Resources.GetText(Resource.String.TermsAndConds));
				var htmlOfPrivacyPolicy = "<a href='{0}'>{1}</a>".FormatMe(privacyUrlBuilder, Resources.GetText(Resource.String.PrivacyPolicy));

				// The localized sentence takes the two anchors as its two placeholders;
				// LinkMovementMethod makes the rendered links tappable.
				textView3.TextFormatted = Html.FromHtml(Resources.GetText(Resource.String.TermsAndCondsUrl).FormatMe(htmlOfTermsAndCond, htmlOfPrivacyPolicy));
				textView3.MovementMethod = LinkMovementMethod.Instance;

				// Reachability is checked before any dialog appears. The wait dialog gets the same
				// cancellation source whose token the call uses, and a TaskCanceledException is
				// reported as a cancelled operation.
				btnAccept.Click += async (sender, args) =>
				{
					var cancellationTokenSource = new CancellationTokenSource();
					if (!ConnectivityChecker.IsInternetReachable())
					{
						MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ConnectionProblems));

						return;
					}
					using (MessageBox.ShowWait(this, cancellationTokenSource))
					{
						try
						{
							var result = await AuthService._.AcceptGdprTermsAndConds(AppState.AuthToken, cancellationTokenSource.Token);

							// A failed result keeps the user on this screen with an error; only
							// success moves on to the main screen as the new root.
							if (!result.Success)
							{
								MessageBox.ShowError(this, Resources.GetString(Resource.String.ErrorOperationNotPossibile), null);
								return;
							}

							MainActivity.StartAsRoot(this, AppState.CurrentGatewayId, Database._);
						}
						catch (TaskCanceledException)
						{
							MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ProcessCancelled));
						}
						catch (InternetUnreachableException)
						{
							MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ConnectionProblems));
						}
					}
				};

				// Starts the GDPR web view and finishes this activity, so it is not left behind on
				// the back stack.
				btnAccess.Click += (sender, args) =>
				{
					WebViewActivity.StartMeForGdpr(this);
					Finish();
				};

                // The app font is applied to every view under TopLayout once all texts are set.
                FontManager.SetTypefaceRecursive(FindViewById(Resource.Id.TopLayout));
			}
		}


        public override void OnBackPressed()
        {
            // Si disabilitano le callback associate al tasto del dispositivo
        }

        // Service injection -----------------
		public readonly Injectable<IAuthService> AuthService = new();
        public readonly Injectable<IDatabase> Database = new();
        // Views & Events injection -----------------
		private Button btnAccept => FindViewById<Button>(Resource.Id.btnAccept);
		private Button btnAccess => FindViewById<Button>(Resource.Id.btnAccess);

		/// <summary>
		/// These properties look the view up on every access, so they work only after
		/// SetContentView.
		/// </summary>
		private TextView textView2 => FindViewById<TextView>(Resource.Id.textView2);
		private TextView textView3 => FindViewById<TextView>(Resource.Id.textView3);
		private TextView textView5 => FindViewById<TextView>(Resource.Id.textView5);
	}
}
