/*
 * Shows and handles the app's settings screen for the plant selected in AppState.CurrentGatewayId.
 * OnCreate loads that plant from the local database and wires its name button, advanced and
 * currency settings, and notification checkboxes only when it exists; the profile, logout, error
 * report and plant management controls are wired regardless. Each notification checkbox sends its
 * new value to the plant service under a cancellable wait dialog and puts the box back if the
 * value was not saved. Logout and error reporting follow the same wait-dialog pattern, and OnStart
 * re-reads the plant so its name button matches the stored name each time the screen becomes
 * visible.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BrineNex.Mobile.WiFiConfiguration.Wizards;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile
{
    /// <summary>
    /// Registered as an Android activity with a fixed portrait orientation and the default theme.
    /// </summary>
    [Activity(
            Theme = "@style/Theme.Default",
            ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : FragmentActivityBase
    {
        #region Fields

        /// <summary>
        /// Each dependency is reached through its _ member where it is used, as in
        /// Database._.Plants.Get.
        /// </summary>
        public readonly Injectable<IDatabase>                Database = new Injectable<IDatabase>();
        public readonly Injectable<IDiagnosticService>       DiagnosticService = new Injectable<IDiagnosticService>();
        public readonly Injectable<IPlantService>            PlantService = new Injectable<IPlantService>();
        public readonly Injectable<IAuthService>             AuthService = new Injectable<IAuthService>();
        public readonly Injectable<GooglePlayServicesHelper> GooglePlayServicesHelper = new Injectable<GooglePlayServicesHelper>();

        #endregion

        #region Overrides

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A current Wi-Fi configuration wizard hides the multiplant management button further
            // down.
            var inWiFiWizard    = WiFiConfigWizard.Current != null;
            Plant plant         = null;
            // With no current gateway id, plant stays null and every plant-specific control below
            // stays hidden or unwired.
            if (!AppState.CurrentGatewayId.IsNullOrBlank(true))
                plant = Database._.Plants.Get(AppState.CurrentGatewayId);

            // ReSharper disable once VirtualMemberCallInConstructor
            SetContentView(Resource.Layout.SettingsLayout);
            // Applies the app's fonts to the views under settings_ll, so it runs after
            // SetContentView has inflated the layout.
            FontManager.SetTypefaceRecursive(FindViewById<LinearLayout>(Resource.Id.settings_ll));
            FindViewById<ImageView>(Resource.Id.btn_blackArrow).Click += (o, e) => OnBackPressed();
            FindViewById<Button>(Resource.Id.btn_set_Info).Click += _Handle_EditUserProfile_Click;

            var btnVelisName = FindViewById<Button>(Resource.Id.btn_edit_velis_name);
            // The name button is shown only when a plant was found; its text and click handler are
            // set inside the block below.
            btnVelisName.Visible(plant != null);
            if (plant != null)
            {
                // The currency button is wired and shown only when both a plant exists and the
                // currency feature setting is on; otherwise it keeps its layout visibility.
                if (AppSettings.ConsumptionsAsCurrencyEnabled)
                {
                    var editCurrencyButton = FindViewById<Button>(Resource.Id.btn_edit_currency);
                    editCurrencyButton.Click += _Handle_CurrencySettings_Click;
                    editCurrencyButton.VisibleOrGone(true);
                }

                // The advanced settings target depends on the heater type; see
                // _Handle_AdvancedSettings_Click.
                var btnEditAdvSettings = FindViewById<Button>(Resource.Id.btn_set_params);
                btnEditAdvSettings.Click += _Handle_AdvancedSettings_Click;
                btnEditAdvSettings.VisibleOrGone(true);

                // A blank name falls back to the gateway serial; a name such as "  Bath  " is
                // shown trimmed as "Bath".
                btnVelisName.Text = plant.Name.IsNullOrBlank(true)
                                  ? plant.GatewaySerial
                                  : plant.Name.Trim();
                btnVelisName.Click += _Handle_EditVelis_Click;
            }
            FindViewById<Button>(Resource.Id.btnDisconnect).Click += _Handle_Logout_Click;
            FindViewById<Button>(Resource.Id.btnReportError).Click += _Handle_SendErrorReport_Click;
            var btnMultiplant = FindViewById<Button>(Resource.Id.btn_multiplant_management);
            btnMultiplant.Click += _Handle_MultiplantManagement_Click;
            btnMultiplant.VisibleOrGone(!inWiFiWizard);

            var chkOnError      = FindViewById<CheckBox>(Resource.Id.chk_OnError);
            var chkReadyShower  = FindViewById<CheckBox>(Resource.Id.chk_ReadyShower);
            var chkCondenseTank = FindViewById<CheckBox>(Resource.Id.chk_CondenseTank);

            // The condensate tank box starts hidden and is shown only when AppState.WheType is
            // HybridHeatPump, while the shower box label below is chosen from plant.WheType.
            chkCondenseTank.VisibleOrGone(false);
            chkOnError.Visible(plant != null);
            chkReadyShower.Visible(plant != null);
            if (plant != null)
            {
                // A NuovaHidra plant gets a different label for the ready-shower box.
                if (plant.WheType == eWheType.NuovaHidra)
                    chkReadyShower.Text = Resources.GetText(Resource.String.NotifyShowerReadyComfort);

                chkCondenseTank.VisibleOrGone(AppState.WheType == eWheType.HybridHeatPump);

                // The initial checked states are set before the handlers are attached, so loading
                // the stored values does not send a save request to the server.
                chkCondenseTank.Checked = plant.NotifyOnCondensateTankFull;
                chkOnError.Checked = plant.NotifyOnErrors;
                chkReadyShower.Checked = plant.NotifyOnReadyShowers;

                chkOnError.CheckedChange += _Handle_ChkNotifyOnError_CheckedChange;
                chkReadyShower.CheckedChange += _Handle_ChkNotifyShowerReady_CheckedChange;
                chkCondenseTank.CheckedChange += _Handle_ChkTankWithCondense_CheckedChange;
            }
            // The error report button's visibility comes from the app options, independent of
            // whether a plant exists.
            _ShowOrHideSendErrorReportButton(AppState.AppOptions.SendErrorReportEnabled);
        }

        private void _Handle_CurrencySettings_Click(object sender, EventArgs e) =>
            StartActivity(typeof(CurrencySettingsActivity));

        private void _Handle_AdvancedSettings_Click(object sender, EventArgs e)
        {
            // Opens the advanced settings activity for the current heater type; Scalda800,
            // NuovaHidra and CompactMaior share one screen, and any type not listed throws
            // ArgumentOutOfRangeException.
            switch (AppState.WheType)
            {
                case eWheType.ElectricHeatPump: StartActivity(typeof(AdvSettingsActivity)); break;
                case eWheType.HybridHeatPump: StartActivity(typeof(SeAdvSettingsActivity)); break;
                case eWheType.Scalda800:
                case eWheType.NuovaHidra:
                case eWheType.CompactMaior: StartActivity(typeof(MedAdvSettingsActivity)); break;
                case eWheType.Wild: StartActivity(typeof(SlpAdvSettingsActivity)); break;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Without a current gateway there is no name button text to refresh.
            if (AppState.CurrentGatewayId.IsNullOrBlank(true))
                return;

            // Re-reads the plant on every start so the name button matches the database, using the
            // same blank-name fallback as OnCreate.
            var plant = Database._.Plants.Get(AppState.CurrentGatewayId);
            var btnVelisName = FindViewById<Button>(Resource.Id.btn_edit_velis_name);
            btnVelisName.Text = plant.Name.IsNullOrBlank(true) ? plant.GatewaySerial : plant.Name.Trim();
        }

        /// <summary>
        /// Reports to the base class that this screen does not require authentication.
        /// </summary>
        protected override bool _RequiresAuthentication => false;

        #endregion

        #region Helpers

        /// <summary>
        /// Sets a checkbox back to an earlier value without running its save handler: the handler
        /// is detached first, because setting Checked raises CheckedChange, and a reattached
        /// handler would otherwise send the reverted value to the server and could loop on repeated
        /// failures.
        /// </summary>
        private static void _RevertChecked(CheckBox checkBox, bool value, EventHandler<CompoundButton.CheckedChangeEventArgs> handler)
        {
            checkBox.CheckedChange -= handler;
            checkBox.Checked = value;
            checkBox.CheckedChange += handler;
        }

        private void _ShowOrHideSendErrorReportButton(bool visible)
        {
            // Gone rather than invisible, so a hidden report button takes no space in the layout.
            var reportButton = FindViewById<Button>(Resource.Id.btnReportError);
            reportButton.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        private void _Handle_MultiplantManagement_Click(object sender, EventArgs e) =>
            ChoosePlantActivity.StartMe(this, false);

        /// <summary>
        /// Uploads the log files while a wait dialog is shown; the dialog receives cts so it can
        /// cancel the upload. A cancellation shows an info message and returns with no error, any
        /// other exception is passed to ExceptionManager and counts as a failure, and the failure
        /// message is shown only after the dialog is disposed.
        /// </summary>
        private async void _Handle_SendErrorReport_Click(object sender, EventArgs e)
        {
            bool success;
            var cts = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, cts, Resources.GetString(Resource.String.SendingErrorReport)))
                try
                {
                    var result = await DiagnosticService._.UploadLogFiles(cts.Token);
                    success = result.Success;
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.OperationCancelled));
                    return;
                }
                catch (Exception ex)
                {
                    success = false;
                    ExceptionManager.Manage(ex);
                }

            if (!success)
                MessageBox.ShowError(this, Resources.GetString(Resource.String.SendingErrorReportFailure));
        }

        /// <summary>
        /// Signs out under a wait dialog. An unsuccessful result, a cancellation or an unreachable
        /// internet connection each shows a message and keeps the user on this screen; only a
        /// successful sign-out reaches _BackToLogin after the dialog closes.
        /// </summary>
        private async void _Handle_Logout_Click(object sender, EventArgs e)
        {
            var cts = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, cts))
                try
                {
                    var result = await AuthService._.SignOut(cancellationToken: cts.Token);
                    if (!result.Success)
                    {
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.SettingsActionError));
                        return;
                    }
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.OperationCancelled));
                    return;
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.NoInternetConnection));
                    return;
                }

            _BackToLogin();
        }

        private void _Handle_EditVelis_Click(object sender, EventArgs e)
        {
            // With Google Play services the full plant editor opens; without them the location
            // editor opens instead, and in demo mode nothing opens at all.
            if (GooglePlayServicesHelper._.IsGooglePlayServicesAvailable())
                StartActivity(typeof(EditPlantActivity));
            else
            {
                if (!AppState.DemoMode)
                    StartActivity(typeof(EditGeonamesLocationActivity));
            }
        }

        private void _Handle_EditUserProfile_Click(object sender, EventArgs e) => StartActivity(typeof(EditUserProfileActivity));

        /// <summary>
        /// Saves the condensate-tank-full notification choice on the server. The connectivity check
        /// is skipped in demo mode; otherwise an unreachable internet connection shows a message
        /// and returns before any request is made.
        /// </summary>
        private async void _Handle_ChkTankWithCondense_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ( ! AppState.DemoMode && ! ConnectivityChecker.IsInternetReachable())
            {
                MessageBox.ShowInfo(this, Resources.GetString(Resource.String.NoInternetConnection));
                return;
            }
            var checkBox = (CheckBox)sender;
            // CheckedChange fires after the value has changed, so the earlier value is the
            // opposite of the new one: ticking the box gives IsChecked true and prevChecked false.
            var prevChecked = !e.IsChecked;
            var cts = new CancellationTokenSource();
            // saved becomes true only on a successful result; cancellation, an unsuccessful result
            // or any exception leaves it false, and the finally block then puts the box back to
            // prevChecked.
            var saved = false;
            using (MessageBox.ShowWait(this, cts))
                try
                {
                    // Sends the box's current state, which equals e.IsChecked, with the auth token
                    // and current gateway id; cts lets the wait dialog cancel the request.
                    var result = await PlantService._.SetNotifyOnCondensateTankFullPreference(AppState.AuthToken, AppState.CurrentGatewayId, checkBox.Checked, cts.Token);
                    saved = result.Success;
                    if (!result.Success)
                    {
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.SettingsActionError));
                    }
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.OperationCancelled));
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.NoInternetConnection));
                }
                catch (Exception ex)
                {
                    // Unexpected exceptions are passed to ExceptionManager and also shown as a
                    // generic settings error.
                    ExceptionManager.Manage(ex);
                    MessageBox.ShowError(this, Resources.GetString(Resource.String.SettingsActionError));
                }
                finally
                {
                    // what was not saved is shown as it was
                    if (!saved)
                        _RevertChecked(checkBox, prevChecked, _Handle_ChkTankWithCondense_CheckedChange);
                }
        }

        /// <summary>
        /// Saves the ready-shower notification choice with the same check, wait dialog and
        /// revert-on-failure flow as the condensate tank handler, calling
        /// SetNotifyOnReadyShowersPreference.
        /// </summary>
        private async void _Handle_ChkNotifyShowerReady_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ( ! AppState.DemoMode && ! ConnectivityChecker.IsInternetReachable())
            {
                MessageBox.ShowInfo(this, Resources.GetString(Resource.String.NoInternetConnection));
                return;
            }
            var checkBox = (CheckBox)sender;
            // As in the other handlers, the earlier value is the inverse of the new one reported
            // by the event.
            var prevChecked = !e.IsChecked;
            var cts = new CancellationTokenSource();
            var saved = false;
            using (MessageBox.ShowWait(this, cts))
                try
                {
                    var result = await PlantService._.SetNotifyOnReadyShowersPreference(AppState.AuthToken, AppState.CurrentGatewayId, checkBox.Checked, cts.Token);
                    saved = result.Success;
                    if (!result.Success)
                    {
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.SettingsActionError));
                    }
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.OperationCancelled));
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.NoInternetConnection));
                }
                catch (Exception ex)
                {
                    ExceptionManager.Manage(ex);
                    MessageBox.ShowError(this, Resources.GetString(Resource.String.SettingsActionError));
                }
                finally
                {
                    // what was not saved is shown as it was
                    if (!saved)
                        _RevertChecked(checkBox, prevChecked, _Handle_ChkNotifyShowerReady_CheckedChange);
                }
        }

        /// <summary>
        /// Saves the notify-on-errors choice with the same flow, calling
        /// SetNotifyOnErrorsPreference; reverting it passes this same handler so it is detached
        /// during the revert.
        /// </summary>
        private async void _Handle_ChkNotifyOnError_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ( ! AppState.DemoMode && ! ConnectivityChecker.IsInternetReachable())
            {
                MessageBox.ShowInfo(this, Resources.GetString(Resource.String.NoInternetConnection));
                return;
            }

            var checkBox = (CheckBox)sender;
            var prevChecked = !e.IsChecked;
            var cts = new CancellationTokenSource();
            var saved = false;
            using (MessageBox.ShowWait(this, cts))
                try
                {
                    // The sent value is the box's state after the user's change, not prevChecked.
                    var result = await PlantService._.SetNotifyOnErrorsPreference(AppState.AuthToken, AppState.CurrentGatewayId, checkBox.Checked, cts.Token);
                    saved = result.Success;
                    if (!result.Success)
                    {
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.SettingsActionError));
                    }
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.OperationCancelled));
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.NoInternetConnection));
                }
                catch (Exception ex)
                {
                    ExceptionManager.Manage(ex);
                    MessageBox.ShowError(this, Resources.GetString(Resource.String.SettingsActionError));
                }
                finally
                {
                    // what was not saved is shown as it was
                    if (!saved)
                        _RevertChecked(checkBox, prevChecked, _Handle_ChkNotifyOnError_CheckedChange);
                }
        }

        #endregion
    }
}
