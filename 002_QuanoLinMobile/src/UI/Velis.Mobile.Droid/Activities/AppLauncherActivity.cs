/*
 * Launcher activity that signs the user in at start-up and hands over to the next screen; it
 * overrides the base authentication requirement so it can run before anyone is signed in. OnStart
 * takes one of two paths. With no gateway id in the intent, it authenticates with the most recent
 * stored credentials and launches the result. With a gateway id, it completes the login for that
 * gateway and launches it. A failed authentication opens LoginActivity. The cancellation source is
 * kept in a field so OnStop can cancel pending work, and both StartAsRoot overloads restart this
 * activity in a fresh task.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

using System;
using System.Threading;

using BrineNex.Common.Communications.Contracts;
using BrineNex.Common.Communications.Models;
using BrineNex.Mobile.WiFiConfiguration;

using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;

using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Threading;

namespace QuanoLin.Mobile
{
	/// <summary>
	/// Main launcher entry, with a splash theme and a fixed Java class name.
	/// </summary>
	[Activity(Theme = "@style/Theme.Splash",
		ScreenOrientation = ScreenOrientation.Portrait,
		Name = "com.calvidex.velis.quanoLin.mobile.AppLauncherActivity",
		MainLauncher = true)]
	public class AppLauncherActivity : FragmentActivityBase
	{
        // Service injection -----------------
		public readonly Injectable<IDatabase> Database = new();
        public readonly Injectable<ILoginWorkflow> LoginWorkflow = new();
        public readonly Injectable<IWiFiManager> WiFiManager = new();
		public readonly Injectable<IAuthService> AuthService = new();
        public readonly Injectable<GeolocationManager> GeolocationManager = new();
        // Views & Events injection -----------------
		private TextView txtUserDisplayName => FindViewById<TextView>(Resource.Id.txtUserDisplayName);
		private TextView lbLoading => FindViewById<TextView>(Resource.Id.lbLoading);
        // Cancellation ------------------
		private CancellationTokenSource m_cancellationTokenSource = null;

		protected override bool _RequiresAuthentication => false;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.AppLauncher);

			var allAboutWiFi = WiFiManager._;

			// Labels start invisible but keep their layout space; the welcome text is filled in
			// only after a successful authentication.
			lbLoading.Visibility = ViewStates.Invisible;
			txtUserDisplayName.Visibility = ViewStates.Invisible;
		}

		protected override async void OnStart()
		{
            base.OnStart();

            // The using declaration keeps the logger alive until the whole async method completes,
            // so its measurement spans every await.
            using var codePerformanceLogger = new CodePerformanceLogger(UtilsLite.Logger.Instance, nameof(OnStart));

            bool preventWiFiConfigWizard = Intent.GetBooleanExtra(IntentKeys.PreventWiFiConfigWizard, false);
			 
            // The source is stored in the field so OnStop can cancel it; the local token is read
            // once and passed to the awaited calls below.
            m_cancellationTokenSource = new CancellationTokenSource();
			var cancellationToken = m_cancellationTokenSource.Token;

			bool isAuthSucceeded = false;
            // When the intent has no extras, the ?. chain yields null instead of throwing. Both
            // null and the empty string sent by StartAsRoot(Context, bool) take the
            // stored-credentials path.
            string gatewayId = Intent.Extras?.GetString(IntentKeys.GatewayId, string.Empty).Trim();

			if (gatewayId.IsNullOrBlank())
            {
				var login = Database._.Logins.TryGetMostRecent();

				// With no stored login, both credential fields are null and the authentication is
				// still attempted.
				var credentials = new UserCredentials()
				{
					Username = login?.UserName,
					Password = login?.Password
				};

				// The result returned through ConnectivityChecker decides between launching and
				// falling back to the login screen.
				var authResult = await ConnectivityChecker.RetryIfInternetReachable(() => LoginWorkflow._.Authenticate(credentials));

				isAuthSucceeded = authResult.Success;

				if (authResult.Success)
				{
					txtUserDisplayName.Text = Resources.GetString(Resource.String.AuthenticatingWelcome).FormatMe(
						authResult.Result.UserData.Name,
						authResult.Result.UserData.Surname);

					m_cancellationTokenSource = new CancellationTokenSource();

					var launchResult = await authResult.Result.Launch(preventWiFiConfigWizard, cancellationToken, authResult.Result.UserData.Name,
						  authResult.Result.UserData.Surname);

					// A successful launch hides the splash and returns without finishing this
					// activity, and a cancelled launch finishes it. Any other failure falls
					// through to the final Finish without opening the login screen, because
					// isAuthSucceeded is already true.
					if (launchResult.Success)
					{
                        SplashScreen.Hide(this);
                        return;
					}

					if(launchResult.Result == ELaunchResult.Cancelled)
                    {
                        Finish();

                        return;
                    }
                }
			}
			else
            {
				// the signed-in user's plant of that gateway: opened as the plant list opens one (or the screen its state leads to)
				var login = Database._.Logins.TryGetMostRecent();
				LoginWorkflowResult loginResult;
				try
				{
					loginResult = await LoginWorkflow._.CompleteLogin(gatewayId, cancellationToken);
				}
				catch (OperationCanceledException)
				{
					// stopped meanwhile: as the stored login's launch, cancelled
					Finish();
					return;
				}
				// On this path the launch result is not checked: isAuthSucceeded becomes true and
				// the activity finishes afterwards whatever the launch returned.
				await new Authentication(loginResult, login?.UserName).Launch(preventWiFiConfigWizard, cancellationToken, login?.FirstName, login?.LastName);
				isAuthSucceeded = true;
			}

			if (!isAuthSucceeded)
			{
				// Both branches pick LoginActivity and differ only in SetSignThrough, which is
				// true when a stored login exists. The class is resolved by name in the Android
				// app assembly.
				string nextActivityClassName;
				var setSignThrough = false;

				var login = Database._.Logins.TryGetMostRecent();

				if (login != null)
				{
					nextActivityClassName = typeof(LoginActivity).Name;
					setSignThrough = true;
				}
				else
				{
					nextActivityClassName = typeof(LoginActivity).Name;
				}

				var intent = new Intent(this, Reflection.FindType(nextActivityClassName, Reflection.AssemblyName.AndroidApp));
				intent.PutExtra(IIntentKeys.SetSignThrough, setSignThrough);
				StartActivity(intent);

			}

			// Reached after a failed authentication (with the login screen already started), after
			// a failed launch that was not cancelled, and after the gateway-id path.
			Finish();
		}

		public override void OnBackPressed()
		{
			// intentionally dumb
		}

		protected override void OnStop()
		{
			base.OnStop();

			// The field is copied to a local before cancelling, then cleared so a later stop does
			// not cancel the same source again.
			var cts = m_cancellationTokenSource;

			if (cts != null)
				cts.Cancel();

			m_cancellationTokenSource = null;

			Logger.WriteInfo("AppLauncher Stopped");
		}
	
		/// <summary>
		/// The empty gateway id steers OnStart to the stored-credentials path; ClearTask with
		/// NewTask makes this the only activity in a new task.
		/// </summary>
		public static void StartAsRoot(Context context, bool preventWiFiConfigWizard = false)
		{
			Check.That<PreCondition>().WithId("170424141556").IsNotNull(context);

			var intent = new Intent(context, typeof(AppLauncherActivity));
			intent.PutExtra(IntentKeys.PreventWiFiConfigWizard, preventWiFiConfigWizard);
			intent.PutExtra(IntentKeys.GatewayId, String.Empty);
			intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);

			context.StartActivity(intent);
		}

        /// <summary>
        /// Preconditions: context is non-null, and gatewayId is non-empty and either starts with
        /// DEMO or is a valid hex string. This variant always suppresses the Wi-Fi configuration
        /// wizard.
        /// </summary>
        public static void StartAsRoot(Context context, string gatewayId)
        {
            Check.That<PreCondition>()
                .WithId("170424141556").IsNotNull(context)
                .WithId("170424155141").IsNotNullOrEmpty(gatewayId)
                .WithId("170424155154").IsTrue(gatewayId.StartsWith("DEMO") || gatewayId.IsValidHexString());

            var intent = new Intent(context, typeof(AppLauncherActivity));
            intent.PutExtra(IntentKeys.PreventWiFiConfigWizard, true);
            intent.PutExtra(IntentKeys.GatewayId, gatewayId);
            intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);

            context.StartActivity(intent);
        }

		/// <summary>
		/// Each key's value equals its own constant name.
		/// </summary>
		protected static class IntentKeys
		{
			public const string PreventWiFiConfigWizard = nameof(PreventWiFiConfigWizard);
			public const string GatewayId = nameof(GatewayId);
		}
	}
}
