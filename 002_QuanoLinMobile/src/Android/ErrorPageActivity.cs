/*
 * Shows one bus error, passed in through intent extras, and offers to reset it on the server or to
 * call a support line. OnCreate builds a BusError from the extras and picks the blocking or
 * non-blocking panel. It then wires the buttons and hides some of them based on the plant's
 * country and the login state. A reset runs in this order: confirmation, then _ResetError, which
 * checks connectivity, opens a cancellable wait dialog, pauses data synchronization and calls the
 * proxy. On success it returns to MainActivity. The back button can restart the app as root
 * instead of closing this page.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using System.Threading;
using System.Threading.Tasks;
using Android.Content.PM;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Extensions;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities.Repos;

namespace QuanoLin.Mobile
{
    [Activity(
        Theme = "@style/Theme.Default",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class ErrorPageActivity : FragmentActivityBase
    {
        /// <summary>
        /// The three injectables are read through .Value. Database is used in OnCreate; the other
        /// two are used only during a reset.
        /// </summary>
        public readonly Injectable<IDataSynchronizationEngine> DataSynchronizationEngine =
            new Injectable<IDataSynchronizationEngine>();

        public readonly Injectable<IBusErrorProxy> BusErrorProxy = new Injectable<IBusErrorProxy>();

        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();

        /// <summary>
        /// These are alternative panels. SetCommonErrorLayout hides all three and then shows one of
        /// them.
        /// </summary>
        private LinearLayout m_layoutStateOne;
        private LinearLayout m_layoutStateTwo;
        private LinearLayout m_layoutStateThree;
        /// <summary>
        /// Built once in OnCreate from the intent extras. The layout, reset and back logic read it
        /// afterwards.
        /// </summary>
        private BusError m_busError;
        /// <summary>
        /// Substituted into the contact confirmation text and dialed through a tel: URI.
        /// </summary>
        private const string k_catPhone = "4005550100";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.layout_none_state);

            var linMain = FindViewById<LinearLayout>(Resource.Id.lin_main);
            FontManager.SetTypefaceRecursive(linMain);

            m_layoutStateOne = FindViewById<LinearLayout>(Resource.Id.layout_none_state_one);
            m_layoutStateTwo = FindViewById<LinearLayout>(Resource.Id.layout_none_state_two);
            m_layoutStateThree = FindViewById<LinearLayout>(Resource.Id.layout_none_state_tree);

            // GatewayId is read with GetStringExtra and the rest through Intent.Extras. A missing
            // key yields the Bundle default: null for strings, false for booleans and 0 for ints.
            m_busError = new BusError
            {
                GatewayId = Intent.GetStringExtra(IntentKeys.GatewayId),
                ErrorDescription = Intent.Extras.GetString(IntentKeys.Description),
                FaultCode = Intent.Extras.GetString(IntentKeys.FaultCode),
                IsBlocking = Intent.Extras.GetBoolean(IntentKeys.IsBlocking),
                IsResettable = Intent.Extras.GetBoolean(IntentKeys.IsResettable),
                FaultIndex = Intent.Extras.GetInt(IntentKeys.FaultIndex),
                Multiplicity = Intent.Extras.GetInt(IntentKeys.Multiplicity)
            };

            // Must come after m_busError is built, because it reads the blocking, resettable,
            // description and fault code values.
            _SetActivityState();

            var b0 = FindViewById<Button>(Resource.Id.btn_none_state_4);
            b0.Click += _Handle_Reconfig_Click;

            var helpCenter = FindViewById<Button>(Resource.Id.btn_help_center);
            var productHelpCenter = FindViewById<Button>(Resource.Id.btn_product_help_center);

            helpCenter.Click += _Handle_Contact_Click;
            productHelpCenter.Click += _Handle_Contact_Click;

            var backButton = FindViewById<Button>(Resource.Id.title_back_btn);
            backButton.Click += delegate
            {
                OnBackPressed();
            };

            // The help buttons are hidden when the plant has a location whose country code,
            // upper-cased, is not "CN". For example, "de" becomes "DE" and they are hidden, while
            // "cn" keeps them. A plant with no location keeps them visible.
            var plant = Database.Value.Plants.Get(m_busError.GatewayId);
            if (plant.Location != null && plant.Location.CountryCode.ToUpper() != "CN")
            {
                helpCenter.Visibility = ViewStates.Gone;
                productHelpCenter.Visibility = ViewStates.Gone;
            }

            // btn_none_state_1 is the reset button of the blocking panel and btn_none_state_2 that
            // of the non-blocking panel. Both share one handler.
            var b1 = FindViewById<Button>(Resource.Id.btn_none_state_1);
            b1.Click += _Handle_Reset_Click;

            var b2 = FindViewById<Button>(Resource.Id.btn_none_state_2);
            b2.Click += _Handle_Reset_Click;

            // This runs after _SetActivityState, so for unauthenticated users it replaces the
            // Visible/Gone choice made there with Invisible, which keeps the buttons' layout
            // space.
            if (!AppState.AuthToken.Authenticated)
            {
                b1.Visibility = ViewStates.Invisible;
                b2.Visibility = ViewStates.Invisible;
            }
        }

        public override void OnBackPressed()
        {
            // GetBoolean gives false when the extra is absent. In that case back behaves normally;
            // otherwise the launcher is started as root for the same gateway.
            var launchAppOnBackPressed = Intent.Extras.GetBoolean(IntentKeys.LaunchAppOnBackPressed);
            if (launchAppOnBackPressed)
            {
                AppLauncherActivity.StartAsRoot(this, Intent.GetStringExtra(IntentKeys.GatewayId));
                return;
            }
            base.OnBackPressed();
        }

        /// <summary>
        /// The page opens without login; the reset buttons are hidden instead.
        /// </summary>
        protected override bool _RequiresAuthentication
        {
            get { return false; }
        }

        /// <summary>
        /// In demo mode the click does nothing. Otherwise _ResetError runs only if the user accepts
        /// the confirmation.
        /// </summary>
        private void _Handle_Reset_Click(object sender, EventArgs e)
        {
            if (AppState.DemoMode)
                return;
            MessageBox.ShowConfirm(
                this,
                Resources.GetString(Resource.String.message_reset_bus_error),
                _ResetError,
                null);
        }

        /// <summary>
        /// Shared by both help buttons. FormatMe inserts the phone number into the localized
        /// message.
        /// </summary>
        private void _Handle_Contact_Click(object sender, EventArgs e)
        {
            MessageBox.ShowConfirm(
                this,
                Resources.GetString(Resource.String.message_call_cat_service).FormatMe(k_catPhone),
                _CallCatPhone,
                null);
        }

        /// <summary>
        /// Only shows a warning; no further action follows.
        /// </summary>
        private void _Handle_Reconfig_Click(object sender, EventArgs e)
        {
            MessageBox.ShowWarning(
                this,
                Resources.GetString(Resource.String.wizard_generic_action_continue_msg),
                null);
        }

        /// <summary>
        /// ActionView with a tel: URI opens the dialer with the number filled in. If no app can
        /// handle it, StartActivity throws ActivityNotFoundException, and the user sees an error
        /// instead.
        /// </summary>
        private void _CallCatPhone()
        {
            try
            {
                var uri = Android.Net.Uri.Parse("tel:" + k_catPhone);
                var call = new Intent(Intent.ActionView, uri);
                StartActivity(call);
            }
            catch (ActivityNotFoundException)
            {
                MessageBox.ShowError(
                    this,
                    Resources.GetString(Resource.String.message_no_phone_supported),
                    null);
            }
        }

        /// <summary>
        /// async void because it is passed as a dialog callback. It catches its own failures so
        /// that none escape the awaited call.
        /// </summary>
        private async void _ResetError()
        {
            // Checking first avoids opening the wait dialog when there is no connection at all.
            if (!ConnectivityChecker.IsInternetReachable())
            {
                MessageBox.ShowInfo(
                    this,
                    Resources.GetString(Resource.String.message_no_tkhi),
                    null);
                return;
            }
            // The same source is handed to the wait dialog and to the reset request. A cancelled
            // request surfaces as TaskCanceledException below.
            var ctSource = new CancellationTokenSource();
            // The wait dialog is disposed when this block exits, including on every return and
            // every catch path.
            using (MessageBox.ShowWait(
                this,
                ctSource,
                null))
            {
                try
                {
                    // Pause() returns a disposable, so synchronization stays paused only for the
                    // duration of the request and navigation.
                    using (DataSynchronizationEngine.Value.Pause())
                    {
                        // Multiplicity is narrowed to byte, which keeps its low 8 bits in the
                        // default unchecked context (300 becomes 44).
                        var resetResult = await BusErrorProxy.Value.Reset(
                            AppState.AuthToken,
                            m_busError.GatewayId,
                            m_busError.FaultIndex,
                            (byte)m_busError.Multiplicity,
                            ctSource.Token);
                        if (!resetResult.Success)
                        {
                            MessageBox.ShowError(
                                this,
                                Resources.GetString(Resource.String.message_reset_error_error),
                                null);
                            return;
                        }

                        // ClearTop removes the activities above an existing MainActivity, this
                        // page included, so the user lands back on it.
                        var checkStatusIntent = new Intent(this, typeof(MainActivity));
                        checkStatusIntent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(checkStatusIntent);
                    }
                }
                catch (TaskCanceledException)
                {
                    // Cancellation is reported as information, not as an error.
                    MessageBox.ShowInfo(
                        this,
                        Resources.GetString(Resource.String.status_message_request_canceled_msg),
                        null);
                    return;
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(
                        this,
                        Resources.GetString(Resource.String.message_no_tkhi),
                        null);
                    return;
                }
                catch (Exception ex)
                {
                    // Any other failure is passed to ExceptionManager before the generic reset
                    // error is shown.
                    ExceptionManager.Manage(ex);
                    MessageBox.ShowError(
                        this,
                        Resources.GetString(Resource.String.message_reset_error_error),
                        null);
                    return;
                }
            }
        }

        /// <summary>
        /// A blocking error uses panel two with btn_none_state_1; otherwise panel three with
        /// btn_none_state_2 is used. Panel one ends up hidden in both cases.
        /// </summary>
        private void _SetActivityState()
        {
            if (m_busError.IsBlocking)
            {
                SetCommonErrorLayout(
                    m_layoutStateTwo,
                    Resource.Id.lab_none_state_2_error_part1,
                    Resource.Id.lab_none_state_2_error_part2,
                    Resource.Id.btn_none_state_1,
                    m_busError.ErrorDescription,
                    m_busError.FaultCode,
                    m_busError.IsResettable);
                return;
            }
            SetCommonErrorLayout(
                m_layoutStateThree,
                Resource.Id.lab_none_state_3_error_part1,
                Resource.Id.lab_none_state_3_error_part2,
                Resource.Id.btn_none_state_2,
                m_busError.ErrorDescription,
                m_busError.FaultCode,
                m_busError.IsResettable);
        }

        /// <summary>
        /// Each text is a localized prefix, a space, then the value; a null value leaves the prefix
        /// with a trailing space. The reset button is shown only when resettable is true.
        /// </summary>
        private void SetCommonErrorLayout(
            LinearLayout l,
            int part1Id,
            int part2Id,
            int resetButtonId,
            string description,
            string code,
            bool resettable)
        {
            m_layoutStateOne.Visibility = ViewStates.Gone;
            m_layoutStateTwo.Visibility = ViewStates.Gone;
            m_layoutStateThree.Visibility = ViewStates.Gone;
            l.Visibility = ViewStates.Visible;
            l.FindViewById<TextView>(part1Id).Text =
                Resources.GetString(Resource.String.status_message_user_driven_error_part1) +
                " " +
                description;
            l.FindViewById<TextView>(part2Id).Text =
                Resources.GetString(Resource.String.status_message_user_driven_error_part2) +
                " " +
                code;
            l.FindViewById<Button>(resetButtonId).Visibility =
                resettable ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Extra keys shared by the code that starts this activity and by OnCreate and
        /// OnBackPressed.
        /// </summary>
        public class IntentKeys
        {
            public const string GatewayId = "GatewayId";
            public const string Description = "Description";
            public const string FaultCode = "FaultCode";
            public const string IsBlocking = "IsBlocking";
            public const string IsResettable = "IsResettable";
            public const string FaultIndex = "FaultIndex";
            public const string Multiplicity = "Multiplicity";
            public const string LaunchAppOnBackPressed = "LaunchAppOnBackPressed";
        }
    }
}
