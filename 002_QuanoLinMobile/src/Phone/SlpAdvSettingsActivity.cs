/*
 * Shows an Android screen of advanced plant settings: two checkboxes and two temperature labels
 * bound to a view model, plus buttons to save, reset statistics, reset memory and remove the
 * plant. OnCreate wires the click handlers and a binding list, then pushes the current model
 * values into the views. Checkbox edits go back to the model through the binding list. View model
 * changes arrive through OnPropertyChanged, which updates the views and may show a user message.
 * The Saving binding opens and closes a wait popup that shares m_cancelTokenSource with the save
 * click, and OnStart/OnStop bound the period in which the view model listens to database events.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Widget;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Presentation.SlpSettings;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;
using View = Android.Views.View;

namespace QuanoLin.Mobile
{
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SlpAdvSettingsActivity : FragmentActivityBase, IPropertyChangedListener
    {
        #region Dependencies

        /// <summary>
        /// Services used by the handlers below: ReportService backs the statistics reset,
        /// PlantProxy the memory reset, PlantService plant removal, and Database and
        /// WritableAppState the cleanup after removal.
        /// </summary>
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        public readonly Injectable<SlpAdvSettingsViewModel> ViewModel = new Injectable<SlpAdvSettingsViewModel>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IDataSynchronizationEngine> DataSynchronizationEngine = new Injectable<IDataSynchronizationEngine>();
        public readonly Injectable<IReportService> ReportService = new Injectable<IReportService>();
        public readonly Injectable<Core.AppState> WritableAppState = new Injectable<Core.AppState>();
        public readonly Injectable<IPlantProxy> PlantProxy = new Injectable<IPlantProxy>();

        #endregion

        /// <summary>
        /// These view properties call FindViewById on every access, so they return the layout's
        /// views only after SetContentView in OnCreate has run.
        /// </summary>
        public TextView MaxTemp => FindViewById<TextView>(Resource.Id.SlpAdvSettingsActivity_PopupMaxTemp);
        public TextView MinTemp => FindViewById<TextView>(Resource.Id.SlpAdvSettingsActivity_PopupMinTemp);

        public CheckBox ChkAntilegionella => FindViewById<CheckBox>(Resource.Id.SlpAdvSettingsActivity_ChkAntilegionella);
        public CheckBox ChkPreHeating => FindViewById<CheckBox>(Resource.Id.SlpAdvSettingsActivity_ChkPreHeating);

        public Button BtnSave => FindViewById<Button>(Resource.Id.SlpAdvSettingsActivity_BtnSave);

        public ImageView BtnBack => FindViewById<ImageView>(Resource.Id.SlpAdvSettingsActivity_BtnBack);

        public Button BtnResetStats => FindViewById<Button>(Resource.Id.SlpAdvSettingsActivity_BtnResetStats);
        public Button BtnResetMemory => FindViewById<Button>(Resource.Id.SlpAdvSettingsActivity_BtnResetMemory);
        public Button BtnRemovePlant => FindViewById<Button>(Resource.Id.SlpAdvSettingsActivity_BtnRemovePlant);


        public LinearLayout MainView => FindViewById<LinearLayout>(Resource.Id.SlpAdvSettingsActivity_MainView);

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be set before any of the view properties below are read.
            SetContentView(Resource.Layout.SlpAdvSettingsActivity);
            FontManager.SetTypefaceRecursive(MainView);
            BtnBack.Click += (o, e) => { OnBackPressed(); };
            MaxTemp.Click += _Handle_OpenPopUp_SetMaxTemperature;
            MinTemp.Click += _Handle_OpenPopUp_SetMinTemperature;
            BtnResetStats.Click += _Handle_ResetStats_Click;
            BtnResetMemory.Click += _Handle_ResetMemory_Click;
            BtnRemovePlant.Click += _Handle_RemovePlant_Click;
            BtnSave.Click += _Handle_Save_Click;

            MaxTemp.PaintFlags = PaintFlags.UnderlineText;
            MinTemp.PaintFlags = PaintFlags.UnderlineText;

            // OnPropertyChanged below uses this binding list to push model changes into the views.
            m_bindingList = ViewModel._.BindingList(this);

            // Two-way binding: ToUIElement copies the model value into the checkbox, and
            // ToModelProperty reads the checkbox back when PropagateUIChangesToModel runs.
            m_bindingList
                .Binding(x => x.AntiLegionellaEnabled)
                .ToUIElement(x => ChkAntilegionella.Checked = x)
                .ToModelProperty(prop => prop.Value = ChkAntilegionella.Checked)
                .Add();

            m_bindingList
                .Binding(x => x.PreHeatingEnabled)
                .ToUIElement(x => ChkPreHeating.Checked = x)
                .ToModelProperty(prop => prop.Value = ChkPreHeating.Checked)
                .Add();

            // The temperature labels are bound one way only, because they are edited through the
            // popup activity and not typed in directly.
            m_bindingList
                .Binding(x => x.MaxTemperature)
                .ToUIElement(x => MaxTemp.Text = _FormatTemperature(x))
                .Add();

            m_bindingList
                .Binding(x => x.MinTemperature)
                .ToUIElement(x => MinTemp.Text = _FormatTemperature(x))
                .Add();

            m_bindingList
                .Binding(x => x.Saving)
                .ToUIElement(saving =>
                {
                    // The wait popup gets m_cancelTokenSource, which the save click creates just
                    // before executing Save, so cancelling the popup cancels that save.
                    if (saving)
                        m_waitPopup = MessageBox.ShowWait(this, m_cancelTokenSource);
                    else
                    {
                        // Disposing closes the popup; clearing the field means a second false
                        // value does not dispose it again.
                        m_waitPopup?.Dispose();
                        m_waitPopup = null;
                    }
                })
                .Add();

            // The views are filled before the CheckedChange handlers are attached below, so this
            // first fill does not push values back into the model.
            m_bindingList.RefreshUI();

            // Every CheckBox under MainView gets a handler that copies all bound UI values into
            // the model on any check change.
            MainView
                .Descendants<CheckBox>()
                .Each(x => { x.CheckedChange += (s, e) => m_bindingList.PropagateUIChangesToModel(); });
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Database events are heard only while the activity is started; OnStop stops them
            // again.
            ViewModel._.StartListeningDbEvents();
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModel._.StopListeningDbEvents();
        }

        #region UI events


        void _Handle_OpenPopUp_SetMinTemperature(object sender, EventArgs e)
        {
            // The popup takes its title, step, bounds and start value as intent extras; the
            // decimal range bounds and current value are cast to int, so fractions are dropped
            // (for example 45.9 becomes 45).
            var intent = new Android.Content.Intent(this, typeof (NumericUpDownPopupActivity));

            // title
            intent.PutExtra("Title", Resources.GetText(Resource.String.MainActivity_SettingsMinTemperatureMenu));

            // steps
            intent.PutExtra("Step", 1);

            // bounds
            intent.PutExtra("LowerBound", (int) ViewModel._.MinTemperatureRange.Value.LowerBound);
            intent.PutExtra("UpperBound", (int) ViewModel._.MinTemperatureRange.Value.UpperBound);

            // value
            intent.PutExtra("InputValue", (int) ViewModel._.MinTemperature.Value);

            // start activity
            _StartActivityForResult(intent, (result, data, activity) =>
            {
                if (result == Result.Ok)
                {
                    // OutputValue defaults to -1 when the extra is missing, and the assertion
                    // below checks for that default.
                    decimal _value = data.GetIntExtra("OutputValue", -1);
                    Check.That<Assertion>().WithId("710201000301").IsTrue(_value != -1);
                    // Setting the view model value lets the MinTemperature binding refresh the
                    // label once the view model reports the change.
                    ViewModel._.MinTemperature.Value = _value;
                }
            });
        }

        void _Handle_OpenPopUp_SetMaxTemperature(object sender, EventArgs e)
        {
            // Mirrors the minimum-temperature handler, but uses the maximum range and value.
            var intent = new Android.Content.Intent(this, typeof (NumericUpDownPopupActivity));

            // title
            intent.PutExtra("Title", Resources.GetText(Resource.String.MainActivity_SettingsMaxTemperatureMenu));

            // steps
            intent.PutExtra("Step", 1);

            // bounds
            intent.PutExtra("LowerBound", (int) ViewModel._.MaxTemperatureRange.Value.LowerBound);
            intent.PutExtra("UpperBound", (int) ViewModel._.MaxTemperatureRange.Value.UpperBound);

            // value
            intent.PutExtra("InputValue", (int) ViewModel._.MaxTemperature.Value);

            // start activity
            _StartActivityForResult(intent, (result, data, activity) =>
            {
                if (result == Result.Ok)
                {
                    decimal _value = data.GetIntExtra("OutputValue", -1);
                    Check.That<Assertion>().WithId("710201000301").IsTrue(_value != -1);
                    ViewModel._.MaxTemperature.Value = _value;
                }
            });
        }

        void _Handle_ResetStats_Click(object sender, EventArgs e)
        {
            // In demo mode the statistics reset does nothing and no confirmation is shown.
            if (AppState.DemoMode)
                return;

            // The async callback runs only after the user confirms, and connectivity is checked at
            // that point, not at click time.
            MessageBox.ShowConfirm(this, Resources.GetString(Resource.String.MainActivity_ConfirmResetStats), async () =>
            {
                if (!ConnectivityChecker.IsInternetReachable())
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_InternetStatusAbsent));
                    return;
                }

                var _tokenSource = new CancellationTokenSource();
                // The wait popup stays open until the reset call finishes or throws, and it can
                // cancel the call through _tokenSource.
                using (MessageBox.ShowWait(this, _tokenSource))
                {
                    try
                    {
                        // Data synchronization is paused for the duration of the reset and resumes
                        // when the pause handle is disposed.
                        using (DataSynchronizationEngine._.Pause())
                        {
                            var _response = await ReportService._.Reset(AppState.AuthToken, AppState.CurrentGatewayId, _tokenSource.Token);
                            // A failed response is reported as an error without throwing, so the
                            // catch blocks are left for cancellation, lost connectivity and
                            // unexpected exceptions.
                            if (!_response.Success)
                                MessageBox.ShowError(this, Resources.GetString(Resource.String.MainActivity_ErrorResetStats));
                        }
                    }
                    catch (TaskCanceledException)
                    {
                        // Reached when the token is cancelled, for example from the wait popup.
                        MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_OperationCancelled));
                    }
                    catch (InternetUnreachableException)
                    {
                        MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_InternetStatusAbsent));
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Manage(ex);
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.MainActivity_ErrorResetStats));
                    }
                }
            });
        }

        void _Handle_ResetMemory_Click(object sender, EventArgs e)
        {
            MessageBox.ShowConfirm(this, Resources.GetString(Resource.String.MainActivity_ConfirmResetMemory), async () =>
            {
                // In demo mode the connectivity check is skipped, but the reset call below is
                // still made.
                if (!AppState.DemoMode && !ConnectivityChecker.IsInternetReachable())
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_InternetStatusAbsent));
                    return;
                }

                try
                {
                    // start operation
                    var _tokenSource = new CancellationTokenSource();
                    // Requests a gateway reset of the GswUiResetAndTunings type; no wait popup is
                    // shown while it runs.
                    await PlantProxy._.Reset(AppState.AuthToken, AppState.CurrentGatewayId, BrineNex.Common.Communications.Models.eGwResetTypeDTO.GswUiResetAndTunings, _tokenSource.Token);
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_InternetStatusAbsent));
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_OperationCancelled));
                }
                catch (Exception ex)
                {
                    ExceptionManager.Manage(ex);
                    MessageBox.ShowError(this, Resources.GetString(Resource.String.MainActivity_MsgPlantRemovalFailed));
                }
            });
        }

        void _Handle_RemovePlant_Click(object sender, EventArgs e)
        {
            MessageBox.ShowConfirm(this, Resources.GetString(Resource.String.MainActivity_ConfirmRemovePlant), async () =>
            {
                // Same gate as the memory reset: demo mode skips the connectivity check, and
                // removal itself happens in _DeletePlant.
                if (!AppState.DemoMode && !ConnectivityChecker.IsInternetReachable())
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_InternetStatusAbsent));
                    return;
                }

                await _DeletePlant();
            });
        }

        void _Handle_Save_Click(object sender, EventArgs e)
        {
            // Validation must run first so that AnyError reflects the current values; any error
            // stops the save.
            ViewModel._.Validate();

            if (ViewModel._.AnyError())
                return;

            // ignore in demo mode
            if (AppState.DemoMode == false)
            {
                if (!ConnectivityChecker.IsInternetReachable())
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_InternetStatusAbsent));
                    return;
                }
            }

            // Each save gets a fresh token source, which the Saving binding hands to the wait
            // popup.
            m_cancelTokenSource = new CancellationTokenSource();
            ViewModel._.Save.Execute(m_cancelTokenSource.Token);
        }

        /// <summary>
        /// Change notifications may come from a thread other than the UI thread, so both the view
        /// update and the message display are marshalled to it, views first.
        /// </summary>
        public void OnPropertyChanged(VwModel sender, string propertyName)
        {
            this.RunOnUiThreadIfRequired(() =>
            {
                m_bindingList.PropagateModelChangesToUI(sender, propertyName);
                EventuallyShowMessage(sender, propertyName);
            });
        }

        public void EventuallyShowMessage(VwModel model, string propertyName)
        {
            // Only SlpAdvSettingsViewModel notifications of its UserMessage property with a
            // non-null value go on to display.
            var _model = model as SlpAdvSettingsViewModel;
            if (_model == null)
                return;

            var _messageProp = _model.UserMessage;

            if (propertyName != _messageProp.Name)
                return;

            if (_messageProp.Value == null)
                return;

            // Toasts are shown for any style and are flagged as errors when the style is Error;
            // dialogs are shown only for Info style, so a non-toast message of another style shows
            // nothing.
            if (_messageProp.Value.IsToast)
                MessageBox.ShowToast(this, _messageProp.Value.Message, _messageProp.Value.Style == UserMessage.eStyle.Error);
            else
            {
                // show dialog
                if (_messageProp.Value.Style == UserMessage.eStyle.Info)
                {
                    if (propertyName == _messageProp.Name && _messageProp.IsNotNull())
                    {
                        var _info = _messageProp.Value;
                        // The icon picks the dialog kind; Question uses the plain info dialog, and
                        // an icon value outside the four listed throws.
                        switch (_info.Icon)
                        {
                            case UserMessage.eIcon.Info:
                                MessageBox.ShowInfo(this, _info.Message);
                                break;
                            case UserMessage.eIcon.Question:
                                MessageBox.ShowInfo(this, _info.Message);
                                break;
                            case UserMessage.eIcon.Warning:
                                MessageBox.ShowWarning(this, _info.Message);
                                break;
                            case UserMessage.eIcon.Error:
                                MessageBox.ShowError(this, _info.Message);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }
            }
        }

        #endregion

        #region Member vars

        /// <summary>
        /// Handle of the wait popup opened by the Saving binding; it is null when no popup is
        /// shown.
        /// </summary>
        IDisposable m_waitPopup;

        /// <summary>
        /// Set on each save click and passed to the wait popup so the user can cancel the running
        /// save.
        /// </summary>
        CancellationTokenSource m_cancelTokenSource;

        /// <summary>
        /// Created in OnCreate and used for both directions of the binding between the views and
        /// the view model.
        /// </summary>
        UIBindingList<SlpAdvSettingsViewModel> m_bindingList;

        #endregion

        #region Private methods

        static string _FormatTemperature(decimal value)
        {
            // The cast truncates toward zero, so 21.8 gives "21°C" and -3.5 gives "-3°C".
            return ((int)value) + "°C";
        }

        // delete plant
        async Task _DeletePlant()
        {
            // Removes the plant on the server and, on success, resets local state, clears the
            // stored password and returns to the login screen; every failure is reported in a
            // message and stays on this screen.
            var _tokenSource = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, _tokenSource))
            {
                try
                {
                    // With the using declaration, synchronization stays paused until the try block
                    // is left, covering the local cleanup and navigation as well as the remote
                    // call.
                    using var _synchronizationPause = DataSynchronizationEngine._.Pause();
                    // A non-success response returns early, before any local state is changed.
                    var _response = await PlantService._.RemovePlant(AppState.AuthToken, AppState.CurrentGatewayId, _tokenSource.Token);
                    if (!_response.Success)
                    {
                        MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_MsgPlantRemovalFailed));
                        return;
                    }

                    // reset main screen
                    WritableAppState._.Reset();

                    // delete pwd from DB
                    var _login = Database._.Logins.TryGetMostRecent();
                    // Only the password of the most recent login is cleared; the login record is
                    // kept and saved again.
                    if (_login != null)
                    {
                        _login.Password = null;
                        Database._.Logins.AddOrUpdate(_login);
                    }

                    // return to login
                    var _intent = new Android.Content.Intent(this, typeof (LoginActivity));
                    // With ClearTop, if a LoginActivity is already in the back stack, the
                    // activities above it are finished and that instance is brought to the top.
                    _intent.AddFlags(Android.Content.ActivityFlags.ClearTop);
                    StartActivity(_intent);
                    return;
                }
                catch (InternetUnreachableException)
                {
                    // These handlers keep the app state and stored login unchanged, because the
                    // exception is thrown by the remote call before the cleanup runs.
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_InternetStatusAbsent));
                    return;
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_OperationCancelled));
                    return;
                }
                catch (Exception ex)
                {
                    // Unexpected errors are passed to ExceptionManager and then reported with the
                    // same message as a failed response.
                    ExceptionManager.Manage(ex);
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.MainActivity_MsgPlantRemovalFailed));
                    return;
                }
            }
        }

        #endregion
    }
}
