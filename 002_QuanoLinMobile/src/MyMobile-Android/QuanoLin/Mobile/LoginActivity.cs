/*
 * Shows the sign-in screen, fills in the user name from the most recent stored login, and on the
 * login button runs the login workflow, then opens a next activity chosen from the workflow's
 * result. While the workflow is awaited, the click handler shows a cancellable wait dialog and
 * disables the inputs; both are undone when the using scope ends, including on early return or
 * exception. OnCreate also reads an Intent passed as a temp-data handle in the start intent and
 * launches it on top of this screen. StartAsRoot opens the screen as the root of a new task.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BrineNex.Mobile.WiFiConfiguration;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.NewWiFiConfiguration;
using UtilsLite;
using UtilsLite.Droid;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile
{
    [Activity(
            Name = "com.calvidex.velis.quanoLin.mobile.LoginActivity",
            Theme = "@style/Theme.Default",
            ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginActivity : FragmentActivityBase
    {
        #region IntentKeys

        /// <summary>
        /// Key under which a caller stores a handle string; OnCreate parses it back into an Intent
        /// and starts that activity once setup is done.
        /// </summary>
        public class IntentKeys
        {
            public const string StartActivityIntent = "StartActivityIntent";
        }

        #endregion

        #region Fields

        private EditText   m_txtUsr;
        private EditText   m_txtPwd;
        private Button     m_btnLogin;
        /// <summary>
        /// Makes OnStart record and dump the perf events only on this instance's first start, not
        /// each time the screen returns to the foreground.
        /// </summary>
        private bool       m_runOnce;
        /// <summary>
        /// Dependencies are reached through each wrapper's `_` member when used.
        /// </summary>
        public readonly Injectable<IAuthService>      AuthService = new Injectable<IAuthService>();
        public readonly Injectable<IDatabase>         Database = new Injectable<IDatabase>();
        public readonly Injectable<ILoginWorkflow>    LoginWorkflow = new Injectable<ILoginWorkflow>();
        /// <summary>
        /// OnCreate writes AppOptions here from the most recent user, and OnBackPressed resets it.
        /// </summary>
        public readonly Injectable<AppState>          WritableAppState = new Injectable<AppState>();
        public readonly Injectable<IWiFiManager>      WiFiManager = new Injectable<IWiFiManager>();
        public readonly Injectable<IAppPaths>         AppPaths = new Injectable<IAppPaths>();

        #endregion

        #region Overrides

        [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
        protected override void OnCreate(Bundle bundle)
        {
            // The base call must come before SetContentView and the FindViewById lookups that
            // depend on the inflated layout.
            base.OnCreate(bundle);

            // ReSharper disable once VirtualMemberCallInConstructor
            SetContentView(Resource.Layout.LoginLayout);

            // -- Bottoni ----
            m_btnLogin = FindViewById<Button>(Resource.Id.btn_Login);
            m_txtUsr = FindViewById<EditText>(Resource.Id.textUsrLogin);
            m_txtPwd = FindViewById<EditText>(Resource.Id.textPwdLogin);
            m_btnLogin.Click += _Handle_BtnLogin_Click;

            var btnLostPwd = FindViewById<Button>(Resource.Id.btn_LostPwd);
            btnLostPwd.Click += _Handle_LostPwdButton_Click;

            var btnRegister = FindViewById<Button>(Resource.Id.btn_Register);
            btnRegister.Click += _Handle_RegisterButton_Click;

            // The same SetTypeface extension is applied to all five sign-in controls.
            btnRegister.SetTypeface();
            btnLostPwd.SetTypeface();
            m_btnLogin.SetTypeface();
            m_txtUsr.SetTypeface();
            m_txtPwd.SetTypeface();

            // Tapping the logo passes the executing assembly's version to FormatMe with the
            // BuildNumber string resource and shows the result in an info box.
            void showVersionInfo(object sender, EventArgs args) =>
                MessageBox.ShowInfo(
                        this,
                        Resources.GetString(Resource.String.BuildNumber).FormatMe(Assembly.GetExecutingAssembly().GetName().Version));

            var imageLogo = FindViewById<ImageView>(Resource.Id.imageLogin);
            imageLogo.Click += showVersionInfo;

            // For this brand the logo is made fully transparent but stays visible and clickable,
            // so tapping its area still shows the version.
            if (AppSettings.Brand == eBrand.Syvono)
                imageLogo.SetAlpha(0);

            // Before any sign-in, AppOptions are built from the last stored user name and that
            // name is prefilled; with no stored login both are left as they were.
            var recentLogin = Database._.Logins.TryGetMostRecent();
            if (recentLogin != null)
            {
                WritableAppState._.AppOptions = AppOptions.FromUser(recentLogin.UserName);
                m_txtUsr.Text = recentLogin.UserName;
            }

            var btn_LoginDemo = FindViewById<Button>(Resource.Id.btn_LoginDemo);
            // The demo button exists only in layouts that define it. When present, it fills in
            // fixed credentials and clicks login, so the demo goes through the same validation and
            // workflow as a manual login.
            if (btn_LoginDemo != null)
            {
                void performLoginDemo(object sender, EventArgs args)
                {
                    m_txtUsr.Text = "demo";
                    m_txtPwd.Text = "demo";
                    m_btnLogin.PerformClick();
                }

                btn_LoginDemo.Click += performLoginDemo;
            }

            if (Intent != null)
            {
                // The using disposes the handle after its object is read. A null handle or a null
                // object means nothing is forwarded.
                using (var handle = TempDataRegistry.Handle<Intent>.TryParse(Intent.GetStringExtra(IntentKeys.StartActivityIntent)))
                if (handle != null)
                {
                    var intent = handle.TryGetObject();
                    if (intent != null)
                        StartActivity(intent);
                }
            }
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            // Shared app state is reset only after the default back handling has run.
            WritableAppState._.Reset();
        }

        /// <summary>
        /// The login screen must open without an authenticated session.
        /// </summary>
        protected override bool _RequiresAuthentication => false;

        protected override void OnStart()
        {
            if (!m_runOnce)
            {
                PerfEvents.Add("BrineNex.Mobile.LoginActivity.OnStart");

                // The dump file path comes from the "login" key, and the dump is formatted with a
                // fixed Italian culture; WriteAllText overwrites any earlier file at that path.
                if (PerfEvents.Enabled)
                {
                    var path = "login";
                    var filePath = AppPaths._.PerfEventsFilePath(path);
                    File.WriteAllText(filePath, PerfEvents.Dump(CultureInfo.GetCultureInfo("it-IT")));
                }

                m_runOnce = true;
            }

            base.OnStart();
        }

        /// <summary>
        /// Toggles all three inputs together; the click handler calls it through a DisposableAction
        /// pair.
        /// </summary>
        private void _EnableControls(bool enable)
        {
            m_btnLogin.Enabled = enable;
            m_txtPwd.Enabled = enable;
            m_txtUsr.Enabled = enable;
        }

        /// <summary>
        /// Both web links are built from the current AppOptions, which OnCreate may already have
        /// set from the recent login.
        /// </summary>
        private void _Handle_LostPwdButton_Click(object sender, EventArgs e) =>
            WebViewActivity.StartMe(this, AppSettings.PasswordRecoveryUrl(AppState.AppOptions));

        private void _Handle_RegisterButton_Click(object sender, EventArgs e) =>
            WebViewActivity.StartMe(this, AppSettings.UserRegistrationUrl(AppState.AppOptions));

        private async void _Handle_BtnLogin_Click(object sender, EventArgs e)
        {
            // Text is trimmed here, so whitespace-only input counts as blank in the checks below.
            var username = m_txtUsr.Text.Trim();
            var password = m_txtPwd.Text.Trim();

            // The token is shared with the wait dialog, so cancelling the dialog cancels the
            // awaited workflow and lands in the TaskCanceledException handler.
            var cts = new CancellationTokenSource();
            // The usings dispose in reverse order: the controls are re-enabled first, then the
            // wait dialog closes. This also happens on the early returns for missing input.
            using (MessageBox.ShowWait(this, cts))
            using (DisposableAction.Create(() => _EnableControls(false),
                                           () => _EnableControls(true)))
            {
                if (username.IsNullOrBlank())
                {
                    MessageBox.ShowInfo(this, Resources.GetText(Resource.String.MissingUsername));
                    return;
                }

                if (password.IsNullOrBlank())
                {
                    MessageBox.ShowInfo(this, Resources.GetText(Resource.String.MissingPassword));
                    return;
                }

                var versionName = Assembly.GetExecutingAssembly().GetName().Version;

                try
                {
                    const string clientId = "com.calvidex.velis";
                    var loginResult = await LoginWorkflow._.Login(username.Trim(),
                                                                  password.Trim(),
                                                                  versionName,
                                                                  clientId,
                                                                  cts.Token);

                    // Every branch except AuthFailed, Success and MultiPlant calls Finish.
                    // AuthFailed keeps this screen open so the user can retry.
                    switch (loginResult.Result)
                    {
                        case eLoginWorkflowResult.AuthFailed:
                            MessageBox.ShowInfo(this, Resources.GetText(Resource.String.LoginResult_UserNotFound));
                            break;

                        // An account with no plants is sent to the Wi-Fi configuration wizard.
                        case eLoginWorkflowResult.NoPlants:
                            WifiConfigWizardActivity.StartMe(this);
                            Finish();
                            break;

                        case eLoginWorkflowResult.ServerError:
                        // A server error and a required app upgrade show the same server-error
                        // screen, with the gateway id and serial from the result.
                        case eLoginWorkflowResult.AppRequiresUpgrade:
                            CommunicationErrorActivity.StartMe(this,
                                                               loginResult.GatewayId,
                                                               loginResult.GatewaySerial,
                                                               CommunicationErrorActivity.eErrorType.ServerError);
                        Finish();
                            break;

                        // Offline for 48 hours and plain offline share the error screen but pass
                        // different error types.
                        case eLoginWorkflowResult.GatewayOffline48H:
                            CommunicationErrorActivity.StartMe(this,
                                                               loginResult.GatewayId,
                                                               loginResult.GatewaySerial,
                                                               CommunicationErrorActivity.eErrorType.Offline48H);
                            Finish();
                            break;

                        case eLoginWorkflowResult.GatewayOffline:
                            CommunicationErrorActivity.StartMe(this,
                                                               loginResult.GatewayId,
                                                               loginResult.GatewaySerial,
                                                               CommunicationErrorActivity.eErrorType.Offline);
                            Finish();
                            break;

                        case eLoginWorkflowResult.MissingPlant:
                            // A missing plant restarts the app launcher as the root activity.
                            AppLauncherActivity.StartAsRoot(this, false);
                            Finish();
                            break;

                        case eLoginWorkflowResult.Success:
                        case eLoginWorkflowResult.MultiPlant:
                            // The inner checks split the shared case: MultiPlant opens plant
                            // selection, and Success opens the main screen for the returned
                            // gateway. Neither calls Finish here.
                            if (loginResult.Result == eLoginWorkflowResult.MultiPlant)
                                ChoosePlantActivity.StartMe(this, true);
                            else if (loginResult.Result == eLoginWorkflowResult.Success)
                                MainActivity.StartAsRoot(this, loginResult.GatewayId, Database._);
                            break;

                        // Any result value not listed above throws.
                        default: throw new ArgumentOutOfRangeException();
                    }
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetText(Resource.String.OperationCancelled));
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.NoInternetConnection));
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the login screen as the root of a fresh task, so the user cannot go back to
        /// activities that were open before.
        /// </summary>
        public static void StartAsRoot(Activity context)
        {
            // Precondition: the context must be non-null.
            Check.That<PreCondition>().WithId("170504202026").IsNotNull(context);

            var intent = new Intent(context, typeof(LoginActivity));
            // ClearTask takes effect only together with NewTask, so the two flags have to be set
            // as a pair.
            intent.AddFlags(ActivityFlags.ClearTask      // CAUTION: needs Intent.FLAG_ACTIVITY_NEW_TASK to create task
                          | ActivityFlags.NewTask);

            context.StartActivity(intent);
        }

        #endregion
    }
}
