/*
 * Implements the Android screen for a plant's advanced settings. It lets the user edit a maximum
 * temperature, an anti-cooling minimum temperature and a night-mode start and end time, toggle
 * four options, save through the view model, and reset statistics, reset memory or remove the
 * plant remotely. OnCreate binds view-model properties to widgets through a UIBindingList. Numeric
 * and time fields are edited in popup activities whose results are written straight into the view
 * model. View-model changes come back through OnPropertyChanged, which refreshes the bound widgets
 * and shows any pending user message. Remote operations check connectivity first, except in demo
 * mode, and map cancellation, unreachable-network and other failures to message boxes.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Presentation.SeSettings;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;


namespace QuanoLin.Mobile
{
    /// <summary>
    /// Locked to portrait. The activity listens for view-model property changes itself, so it
    /// receives the Saving and UserMessage updates that drive the wait popup and the dialogs.
    /// </summary>
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SeAdvSettingsActivity : FragmentActivityBase,
                                        IPropertyChangedListener
    {
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        public readonly Injectable<SeAdvSettingsViewModel> ViewModel = new Injectable<SeAdvSettingsViewModel>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IDataSynchronizationEngine> DataSynchronizationEngine = new Injectable<IDataSynchronizationEngine>();
        public readonly Injectable<IReportService> ReportService = new Injectable<IReportService>();
        public readonly Injectable<AppState> WritableAppState = new Injectable<AppState>();
        public readonly Injectable<IPlantProxy> PlantProxy = new Injectable<IPlantProxy>();
        /// <summary>
        /// Italian culture, used only to format the night-mode start and end times.
        /// </summary>
        readonly CultureInfo                      m_cultureInfo = CultureInfo.GetCultureInfo("it");
        /// <summary>
        /// Created in OnCreate. It maps view-model properties to widgets in both directions and is
        /// used again in OnPropertyChanged and in the checkbox change handlers.
        /// </summary>
        UIBindingList<SeAdvSettingsViewModel>     m_bindingList;
        /// <summary>
        /// Replaced on every save, before Save.Execute runs. The Saving binding hands it to the
        /// wait popup, so the popup shows the token of the save currently running.
        /// </summary>
        CancellationTokenSource m_cancelTokenSource;
        /// <summary>
        /// Holds the wait popup while Saving is true. It is disposed and cleared when Saving turns
        /// false.
        /// </summary>
        private IDisposable m_waitPopup;


        #region Widgets

        /// <summary>
        /// Each of these widget properties calls FindViewById every time it is read, so none is
        /// cached. They return valid views only after SetContentView in OnCreate.
        /// </summary>
        public TextView MaxTemp
        {
            get { return FindViewById<TextView>(Resource.Id.SeAdvSettings_TxtMaxTemp); }
        }

        public TextView StartNightMode
        {
            get { return FindViewById<TextView>(Resource.Id.SeAdvSettings_TxtStartNightMode); }
        }

        public TextView EndNightMode
        {
            get { return FindViewById<TextView>(Resource.Id.SeAdvSettings_TxtEndNightMode); }
        }

        public TextView CoolingMinTemp
        {
            get { return FindViewById<TextView>(Resource.Id.SeAdvSettings_TxtCoolingMinTemperature); }
        }

        public CheckBox ChkBoostPermanent
        {
            get { return FindViewById<CheckBox>(Resource.Id.SeAdvSettings_ChkBoostPermanent); }
        }

        public CheckBox ChkAntilegionella
        {
            get { return FindViewById<CheckBox>(Resource.Id.SeAdvSettings_ChkAntilegionella); }
        }

        public CheckBox ChkAntiCooling
        {
            get { return FindViewById<CheckBox>(Resource.Id.SeAdvSettings_ChkAntiCooling); }
        }

        public CheckBox ChkNightMode
        {
            get { return FindViewById<CheckBox>(Resource.Id.SeAdvSettings_ChkNightMode); }
        }

        public Button BtnSave
        {
            get { return FindViewById<Button>(Resource.Id.SeAdvSettings_BtnSave); }
        }

        public ImageView BtnBack
        {
            get { return FindViewById<ImageView>(Resource.Id.SeAdvSettings_BtnBack); }
        }

        public Button BtnResetStats
        {
            get { return FindViewById<Button>(Resource.Id.SeAdvSettings_BtnResetStats); }
        }

        public Button BtnResetMemory
        {
            get { return FindViewById<Button>(Resource.Id.SeAdvSettings_BtnResetMemory); }
        }

        public Button BtnRemovePlant
        {
            get { return FindViewById<Button>(Resource.Id.SeAdvSettings_BtnRemovePlant); }
        }

        public LinearLayout MainView
        {
            get { return FindViewById<LinearLayout>(Resource.Id.SeAdvSettings_MainView); }
        }

        #endregion


        /// <summary>
        /// Order matters here. The layout must be set before any widget property is read, and
        /// bindings are registered before RefreshUI pushes the current model values into the
        /// widgets.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SeAdvSettings);

            // Applies the app font to every view under the main layout.
            FontManager.SetTypefaceRecursive(this.MainView);
            this.BtnBack.Click += (o, e) => OnBackPressed();
            this.MaxTemp.Click += _Handle_OpenPopUp_SetMaxTemperature;
            this.StartNightMode.Click += _Handle_OpenPopUp_SetStart_Time;
            this.EndNightMode.Click += _Handle_OpenPopUp_SetEnd_Time;
            this.CoolingMinTemp.Click += _Handle_OpenPopUp_SetMinTemperature;
            this.BtnResetStats.Click += _Handle_ResetStats_Click;
            this.BtnResetMemory.Click += _Handle_ResetMemory_Click;
            this.BtnRemovePlant.Click += _Handle_RemovePlant_Click;
            this.BtnSave.Click += _Handle_Save_Click;
            // Max temperature is always editable, so it is underlined once here. The other
            // editable fields get their underline or gray style from the _Enable...Section helpers
            // when their checkbox binding runs.
            this.MaxTemp.PaintFlags = PaintFlags.UnderlineText;

            // The binding list is created for this activity and then filled with one binding per
            // view-model property.
            m_bindingList = ViewModel.@_.BindingList(this);

            // Checkbox bindings are two-way: ToUIElement writes the model value into the widget,
            // and ToModelProperty reads the checkbox state back when PropagateUIChangesToModel
            // runs.
            m_bindingList.Binding(x => x.AntiLegionellaEnabled)
                         .ToUIElement(set: x => this.ChkAntilegionella.Checked = x)
                         .ToModelProperty(prop => prop.Value = this.ChkAntilegionella.Checked)
                         .Add();

            m_bindingList.Binding(x => x.BoostPermanent)
                         .ToUIElement(set: x => this.ChkBoostPermanent.Checked = x)
                         .ToModelProperty(prop => prop.Value = this.ChkBoostPermanent.Checked)
                         .Add();

            // Setting the anti-cooling checkbox also restyles the minimum-temperature field, so
            // the section looks enabled or grayed out to match the model.
            m_bindingList.Binding(x => x.AntiCoolingEnabled)
                         .ToUIElement(set: x =>
                                           {
                                              this.ChkAntiCooling.Checked = x;
                                              _EnableAntiCoolingSection(x);
                                           })
                         .ToModelProperty(prop => prop.Value = this.ChkAntiCooling.Checked)
                         .Add();

            // Same pattern as anti-cooling: the night-mode flag also restyles the start and end
            // time fields and their unit labels.
            m_bindingList.Binding(x => x.NightModeEnabled)
                         .ToUIElement(set: x =>
                                          {
                                             this.ChkNightMode.Checked = x;
                                             _EnableNightSection(x);
                                          })
                         .ToModelProperty(prop => prop.Value = this.ChkNightMode.Checked)
                         .Add();

            // Temperature and time fields are one-way, model to UI. User edits reach the model
            // only through the popup result callbacks, which assign the view-model values
            // directly.
            m_bindingList.Binding(x => x.MaxTemperature)
                         .ToUIElement(set: x => MaxTemp.Text = _FormatTemperature(x))
                         .Add();

            m_bindingList.Binding(x => x.AntiCoolingTemperature)
                         .ToUIElement(set: x => CoolingMinTemp.Text = _FormatTemperature(x))
                         .Add();

            // Times are shown as short time strings in the Italian culture held in m_cultureInfo.
            m_bindingList.Binding(x => x.NightBegin)
                         .ToUIElement(set: x => StartNightMode.Text = x.ToShortTimeString(m_cultureInfo))
                         .Add();
            m_bindingList.Binding(x => x.NightEnd)
                         .ToUIElement(set: x => EndNightMode.Text = x.ToShortTimeString(m_cultureInfo))
                         .Add();

            // Ties the view model's Saving flag to a wait popup. True opens it with the current
            // save's cancellation source, and false closes and forgets it. The null check keeps a
            // false value that arrives with no popup open, such as during the first RefreshUI,
            // from doing anything.
            m_bindingList.Binding(x => x.Saving)
                         .ToUIElement(set: saving =>
                                           {
                                              if (saving)
                                              {
                                                 this.m_waitPopup = MessageBox.ShowWait(this, this.m_cancelTokenSource);
                                              }
                                              else
                                              {
                                                 if (this.m_waitPopup is not null)
                                                 {
                                                    this.m_waitPopup.Dispose();
                                                    this.m_waitPopup = null;
                                                 }
                                              }
                                           })
                         .Add();
            // Pushes every bound model value into its widget once, so the screen starts from the
            // view model's current state.
            m_bindingList.RefreshUI();

            // Handlers are attached only after RefreshUI, so the Checked values set during that
            // first refresh do not loop back into the model. Any later toggle of a checkbox under
            // the main view copies every two-way binding back to the model.
            this.MainView
                .Descendants<CheckBox>()
                .Each(x => x.CheckedChange += (s, e) => m_bindingList.PropagateUIChangesToModel());
        }

        /// <summary>
        /// View-model database listening is turned on while the activity is visible and off again
        /// in OnStop, so the two calls stay paired across the activity lifecycle.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            ViewModel.@_.StartListeningDbEvents();
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModel.@_.StopListeningDbEvents();
        }

        /// <summary>
        /// Ignored while anti-cooling is unchecked, which matches the grayed-out look set by
        /// _EnableAntiCoolingSection.
        /// </summary>
        void _Handle_OpenPopUp_SetMinTemperature(object sender, EventArgs e)
        {
            if (!ChkAntiCooling.Checked)
            {
                return;
            }

            var intent = new Intent(this, typeof(NumericUpDownPopupActivity));
            intent.PutExtra("Title", base.Resources.GetText(Resource.String.seAdvSettings_lblCoolingMinTemperature_Label));
            intent.PutExtra("Step", 1);
            // Bounds and the current value are decimals cast to int for the popup, so any
            // fractional part is dropped, for example 7.9 becomes 7.
            intent.PutExtra("LowerBound", (int)ViewModel.@_.AntiCoolingTemperatureRange.Value.LowerBound);
            intent.PutExtra("UpperBound", (int)ViewModel.@_.AntiCoolingTemperatureRange.Value.UpperBound);
            intent.PutExtra("InputValue", (int)ViewModel.@_.AntiCoolingTemperature.Value);
            // The callback applies the result only on Result.Ok, so a cancelled popup leaves the
            // model unchanged. A missing OutputValue reads as -1, which the assertion checks for.
            _StartActivityForResult(intent, (result, data, activity) =>
                                            {
                                               if (result == Result.Ok)
                                               {
                                                  var newValue = (decimal)data.GetIntExtra("OutputValue", -1);
                                                  Check.That<Assertion>().WithId("710201000301").IsTrue(newValue != -1);

                                                  // Assigning the view-model value raises a property
                                                  // change, which refreshes CoolingMinTemp through its
                                                  // one-way binding.
                                                  ViewModel.@_.AntiCoolingTemperature.Value = newValue;
                                               }
                                            });
        }

        /// <summary>
        /// Unlike the other fields, this one has no enabling checkbox, so the popup always opens.
        /// </summary>
        void _Handle_OpenPopUp_SetMaxTemperature(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(NumericUpDownPopupActivity));
            intent.PutExtra("Title", base.Resources.GetText(Resource.String.seAdvSettings_lblMaxTemperature_Label));
            intent.PutExtra("Step", 1);
            intent.PutExtra("LowerBound", (int)ViewModel.@_.MaxTemperatureRange.Value.LowerBound);
            intent.PutExtra("UpperBound", (int)ViewModel.@_.MaxTemperatureRange.Value.UpperBound);
            intent.PutExtra("InputValue", (int)ViewModel.@_.MaxTemperature.Value);
            // Same result handling as the minimum-temperature popup, but the value goes into
            // MaxTemperature.
            _StartActivityForResult(intent, (result, data, activity) =>
                                            {
                                               if (result == Result.Ok)
                                               {
                                                  var newValue = (decimal)data.GetIntExtra("OutputValue", -1);
                                                  Check.That<Assertion>().WithId("710201000301").IsTrue(newValue != -1);

                                                  ViewModel.@_.MaxTemperature.Value = newValue;
                                               }
                                            });
        }

        /// <summary>
        /// Ignored while night mode is unchecked. The time popup receives the allowed range and
        /// current value split into hours and minutes.
        /// </summary>
        void _Handle_OpenPopUp_SetStart_Time(object sender, EventArgs e)
        {
            if (!ChkNightMode.Checked)
            {
                return;
            }

            var intent = new Intent(this, typeof(TimePopupActivity));
            intent.PutExtra("Title", base.Resources.GetText(Resource.String.seAdvSettings_lblStartNightMode_Label));
            intent.PutExtra("LowerBoundHours", ViewModel.@_.NightBeginRange.Value.LowerBound.Hours);
            intent.PutExtra("LowerBoundMinutes", ViewModel.@_.NightBeginRange.Value.LowerBound.Minutes);
            intent.PutExtra("UpperBoundHours", ViewModel.@_.NightBeginRange.Value.UpperBound.Hours);
            intent.PutExtra("UpperBoundMinutes", ViewModel.@_.NightBeginRange.Value.UpperBound.Minutes);
            intent.PutExtra("Hours", ViewModel.@_.NightBegin.Value.Hours);
            intent.PutExtra("Minutes", ViewModel.@_.NightBegin.Value.Minutes);
            intent.PutExtra("HourStep", 1);
            // Minutes move in 30-minute steps and hours in 1-hour steps inside the popup.
            intent.PutExtra("MinuteStep", 30);
            // On Ok, hours and minutes are read separately, with -1 meaning missing, and combined
            // into a TimeSpan with zero seconds. For example, 22 and 30 become 22:30:00.
            _StartActivityForResult(intent, (result, data, activity) =>
                                            {
                                               if (result == Result.Ok)
                                               {
                                                  int hours = data.GetIntExtra("HoursResult", -1);
                                                  int minutes = data.GetIntExtra("MinutesResult", -1);
                                                  Check.That<Assertion>().WithId("170710103407").IsTrue(hours != -1);
                                                  Check.That<Assertion>().WithId("170710103421").IsTrue(minutes != -1);

                                                  var newValue = new TimeSpan(hours, minutes, 0);

                                                  ViewModel.@_.NightBegin.Value = newValue;
                                               }
                                            });
        }

        /// <summary>
        /// Mirrors the start-time handler, but uses the night-end range, label and property.
        /// </summary>
        void _Handle_OpenPopUp_SetEnd_Time(object sender, EventArgs e)
        {
            if (!ChkNightMode.Checked)
            {
                return;
            }

            var intent = new Intent(this, typeof(TimePopupActivity));
            intent.PutExtra("Title", base.Resources.GetText(Resource.String.seAdvSettings_lblEndNightMode_Label));
            intent.PutExtra("LowerBoundHours", ViewModel.@_.NightEndRange.Value.LowerBound.Hours);
            intent.PutExtra("LowerBoundMinutes", ViewModel.@_.NightEndRange.Value.LowerBound.Minutes);
            intent.PutExtra("UpperBoundHours", ViewModel.@_.NightEndRange.Value.UpperBound.Hours);
            intent.PutExtra("UpperBoundMinutes", ViewModel.@_.NightEndRange.Value.UpperBound.Minutes);
            intent.PutExtra("Hours", ViewModel.@_.NightEnd.Value.Hours);
            intent.PutExtra("Minutes", ViewModel.@_.NightEnd.Value.Minutes);
            intent.PutExtra("HourStep", 1);
            intent.PutExtra("MinuteStep", 30);
            _StartActivityForResult(intent, (result, data, activity) =>
                                            {
                                               if (result == Result.Ok)
                                               {
                                                  int hours = data.GetIntExtra("HoursResult", -1);
                                                  int minutes = data.GetIntExtra("MinutesResult", -1);
                                                  Check.That<Assertion>().WithId("170710103816").IsTrue(hours != -1);
                                                  Check.That<Assertion>().WithId("170710103825").IsTrue(minutes != -1);

                                                  var newValue = new TimeSpan(hours, minutes, 0);

                                                  ViewModel.@_.NightEnd.Value = newValue;
                                               }
                                            });
        }

        /// <summary>
        /// Statistics reset does nothing at all in demo mode, unlike the memory reset and plant
        /// removal, which skip only the connectivity check in demo mode.
        /// </summary>
        void _Handle_ResetStats_Click(object sender, EventArgs e)
        {
            if (AppState.DemoMode)
            {
                return;
            }
            // All the work runs in the async confirm callback, after the user accepts the prompt.
            MessageBox.ShowConfirm(this, base.Resources.GetString(Resource.String.seAdvSettings_stopCapital), async () =>
                                                                                                              {
                                                                                                                 if (!ConnectivityChecker.IsInternetReachable())
                                                                                                                 {
                                                                                                                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.unreachableNet_message));
                                                                                                                    return;
                                                                                                                 }

                                                                                                                 // The wait popup receives this local cancellation
                                                                                                                 // source. The using block closes the popup once the
                                                                                                                 // request ends, including after any error message
                                                                                                                 // has been shown.
                                                                                                                 var cancel = new CancellationTokenSource();
                                                                                                                 using (MessageBox.ShowWait(this, cancel))
                                                                                                                 {
                                                                                                                    try
                                                                                                                    {
                                                                                                                       // Data synchronization is paused while the reset
                                                                                                                       // request runs and resumes when the pause handle is
                                                                                                                       // disposed, after the await completes or throws.
                                                                                                                       using (DataSynchronizationEngine.@_.Pause())
                                                                                                                       {
                                                                                                                           var dr = await ReportService.@_.Reset(AppState.AuthToken
                                                                                                                                                               , AppState.CurrentGatewayId
                                                                                                                                                               , cancel.Token);
                                                                                                                           // A completed call that reports no success is shown
                                                                                                                           // as a generic error. No success path gives any
                                                                                                                           // further feedback.
                                                                                                                           if (dr.Success == false)
                                                                                                                           {
                                                                                                                              MessageBox.ShowError(this, Resources.GetString(Resource.String.generic_message_error));
                                                                                                                           }
                                                                                                                       }
                                                                                                                    }
                                                                                                                    catch (TaskCanceledException)
                                                                                                                    {
                                                                                                                       MessageBox.ShowInfo(this, Resources.GetString(Resource.String.operationCanceled_message));
                                                                                                                    }
                                                                                                                    catch (InternetUnreachableException)
                                                                                                                    {
                                                                                                                       MessageBox.ShowInfo(this, Resources.GetString(Resource.String.unreachableNet_message));
                                                                                                                    }
                                                                                                                    catch (Exception exc)
                                                                                                                    {
                                                                                                                       ExceptionManager.Manage(exc);
                                                                                                                       MessageBox.ShowError(this, Resources.GetString(Resource.String.generic_message_error));
                                                                                                                    }
                                                                                                                 }
                                                                                                              });
        }

        /// <summary>
        /// Asks for confirmation, then sends a plant hard reset covering alarms, schedules and
        /// statistics for the current gateway. No wait popup is shown and synchronization is not
        /// paused for this call.
        /// </summary>
        void _Handle_ResetMemory_Click(object sender, EventArgs e)
        {
            MessageBox.ShowConfirm(this, base.Resources.GetString(Resource.String.seAdvSettings_cleanCapital), async () =>
                                                                                                               {
                                                                                                                  // In demo mode the connectivity check is skipped and
                                                                                                                  // the reset request is still sent.
                                                                                                                  if (!AppState.DemoMode && !ConnectivityChecker.IsInternetReachable())
                                                                                                                  {
                                                                                                                     MessageBox.ShowInfo(this, Resources.GetString(Resource.String.unreachableNet_message));
                                                                                                                     return;
                                                                                                                  }

                                                                                                                  try
                                                                                                                  {
                                                                                                                     var cancel = new CancellationTokenSource();
                                                                                                                     await PlantProxy.@_.Reset(AppState.AuthToken, AppState.CurrentGatewayId, eGwResetTypeDTO.PlanctHardResetWithAlarmsAndSchedulesAndStatistics, cancel.Token);
                                                                                                                  }
                                                                                                                  catch (InternetUnreachableException)
                                                                                                                  {
                                                                                                                     MessageBox.ShowInfo(this, Resources.GetString(Resource.String.unreachableNet_message));
                                                                                                                  }
                                                                                                                  catch (TaskCanceledException)
                                                                                                                  {
                                                                                                                     MessageBox.ShowInfo(this, Resources.GetString(Resource.String.operationCanceled_message));
                                                                                                                  }
                                                                                                                  catch (Exception exc)
                                                                                                                  {
                                                                                                                     ExceptionManager.Manage(exc);
                                                                                                                     MessageBox.ShowError(this, Resources.GetString(Resource.String.generic_error_message));
                                                                                                                  }
                                                                                                               });
        }

        /// <summary>
        /// Asks for confirmation, checks connectivity outside demo mode, then hands off to
        /// _DeletePlant, which does the removal and the navigation.
        /// </summary>
        void _Handle_RemovePlant_Click(object sender, EventArgs e)
        {
            MessageBox.ShowConfirm(this, base.Resources.GetString(Resource.String.seAdvSettings_removePlantQuestion), async () =>
                                                                                                                   {
                                                                                                                      if (!AppState.DemoMode && !ConnectivityChecker.IsInternetReachable())
                                                                                                                      {
                                                                                                                         MessageBox.ShowInfo(this, Resources.GetString(Resource.String.unreachableNet_message));
                                                                                                                         return;
                                                                                                                      }

                                                                                                                      await _DeletePlant();
                                                                                                                   });
        }

        /// <summary>
        /// Saving stops early if validation finds any error. Showing those errors is left to the
        /// view model.
        /// </summary>
        void _Handle_Save_Click(object sender, EventArgs e)
        {
            ViewModel.@_.Validate();
            if (ViewModel.@_.AnyError())
            {
                return;
            }

            if (!AppState.DemoMode && !ConnectivityChecker.IsInternetReachable())
            {
                MessageBox.ShowInfo(this, Resources.GetString(Resource.String.unreachableNet_message));
                return;
            }

            // The cancellation source must be created before Execute, because the Saving binding
            // reads m_cancelTokenSource to build the wait popup as soon as saving starts.
            m_cancelTokenSource = new CancellationTokenSource();
            ViewModel.@_.Save.Execute(m_cancelTokenSource.Token);
        }

        /// <summary>
        /// Change notifications can arrive off the UI thread, so widget updates and dialogs are
        /// marshalled onto it before anything touches a view.
        /// </summary>
        public void OnPropertyChanged(VwModel sender, string propertyName)
        {
            this.RunOnUiThreadIfRequired(() =>
                                         {
                                            // Bindings are refreshed first, then the message check
                                            // runs for the same property name.
                                            m_bindingList.PropagateModelChangesToUI(sender, propertyName);
                                            EventuallyShowMessage(sender, propertyName);
                                         });
        }


        /// <summary>
        /// Acts only when the sender is the settings view model and the changed property is its
        /// UserMessage. A null message is ignored, so clearing the message shows nothing.
        /// </summary>
        public void EventuallyShowMessage(VwModel model, string propertyName)
        {
            if (model is not SeAdvSettingsViewModel vwModel)
                return;

            var propUserMsg = vwModel.UserMessage;

            if (propertyName != propUserMsg.Name)
            {
                return;
            }

            var userMsg = propUserMsg.Value;
            if (userMsg is null)
            {
                return;
            }

            // Toasts are shown for any style. They are flagged as errors only when the style is
            // Error.
            if (userMsg.IsToast)
            {
                MessageBox.ShowToast(this, userMsg.Message, userMsg.Style == UserMessage.eStyle.Error);
                return;
            }

            // Non-toast messages open a dialog only when the style is Notify. The dialog type
            // comes from the icon, with Question shown as a plain info dialog. Non-toast messages
            // of any other style show nothing.
            if (userMsg.Style == UserMessage.eStyle.Notify && propertyName == propUserMsg.Name && propUserMsg.IsNotNull())
            {
                switch (userMsg.Icon)
                {
                case UserMessage.eIcon.Info:
                case UserMessage.eIcon.Question:
                    MessageBox.ShowInfo(this, userMsg.Message);
                    break;
                case UserMessage.eIcon.Warning:
                    MessageBox.ShowWarning(this, userMsg.Message);
                    break;
                case UserMessage.eIcon.Error:
                    MessageBox.ShowError(this, userMsg.Message);
                    break;
                default:
                    // Any icon value not listed above throws.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }


        /// <summary>
        /// Enabled shows the start and end times underlined in cyan. Disabled shows them in gray
        /// with the paint flags replaced by LinearText, which drops the underline. Both unit labels
        /// are recolored to match.
        /// </summary>
        void _EnableNightSection(bool isEnable)
        {
            Android.Graphics.Color color;
            if (isEnable)
            {
                color = base.Resources.GetColor(Resource.Color.btnCyan);
                StartNightMode.PaintFlags = PaintFlags.UnderlineText;
                StartNightMode.SetTextColor(color);
                EndNightMode.PaintFlags = PaintFlags.UnderlineText;
                EndNightMode.SetTextColor(color);
                FindViewById<TextView>(Resource.Id.SeAdvSettings_StartNightModeUnit).SetTextColor(color);
                FindViewById<TextView>(Resource.Id.SeAdvSettings_EndNightModeUnit).SetTextColor(color);
                return;
            }
            var grayColor = base.Resources.GetColor(Resource.Color.genericGray);
            StartNightMode.PaintFlags = PaintFlags.LinearText;
            StartNightMode.SetTextColor(grayColor);
            EndNightMode.PaintFlags = PaintFlags.LinearText;
            EndNightMode.SetTextColor(grayColor);
            FindViewById<TextView>(Resource.Id.SeAdvSettings_StartNightModeUnit).SetTextColor(grayColor);
            FindViewById<TextView>(Resource.Id.SeAdvSettings_EndNightModeUnit).SetTextColor(grayColor);
        }

        /// <summary>
        /// Same styling rule as the night section, applied to the anti-cooling minimum temperature
        /// and its unit label.
        /// </summary>
        void _EnableAntiCoolingSection(bool isEnable)
        {
            Android.Graphics.Color color;
            if (isEnable)
            {
                color = base.Resources.GetColor(Resource.Color.btnCyan);
                CoolingMinTemp.PaintFlags = PaintFlags.UnderlineText;
                CoolingMinTemp.SetTextColor(color);
                FindViewById<TextView>(Resource.Id.SeAdvSettings_CoolingMinTemperatureUnit).SetTextColor(color);
                return;
            }
            var grayColor = base.Resources.GetColor(Resource.Color.genericGray);
            CoolingMinTemp.PaintFlags = PaintFlags.LinearText;
            CoolingMinTemp.SetTextColor(grayColor);
            FindViewById<TextView>(Resource.Id.SeAdvSettings_CoolingMinTemperatureUnit).SetTextColor(grayColor);
        }

        /// <summary>
        /// The cast truncates toward zero before the unit is added, so 21.9 shows as "21°C" and
        /// -3.5 as "-3°C".
        /// </summary>
        static string _FormatTemperature(decimal value)
        {
            return ((int)value) + "°C";
        }

        /// <summary>
        /// Removes the current plant from the server, then logs the user out locally. The wait
        /// popup stays open through the whole sequence and closes when the outer using ends.
        /// </summary>
        async Task _DeletePlant()
        {
            var cancel = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, cancel))
            {
                try
                {
                    // The using declaration keeps synchronization paused until the end of the try
                    // block, which covers the request, the local cleanup and the navigation.
                    using var synchronizationPause = DataSynchronizationEngine.@_.Pause();
                    var dr = await PlantService.@_.RemovePlant(AppState.AuthToken, AppState.CurrentGatewayId, cancel.Token);

                    // A failed result is reported and nothing local is changed, so the app stays
                    // on the current plant.
                    if (dr.Success == false)
                    {
                        MessageBox.ShowInfo(this, Resources.GetString(Resource.String.generic_error_message));
                        return;
                    }

                    // On success the writable app state is reset before any navigation.
                    WritableAppState.@_.Reset();

                    // The most recent stored login, if there is one, keeps its record but loses
                    // its password, so the next login needs the password typed again.
                    var lastUsedLogin = Database.@_.Logins.TryGetMostRecent();
                    if (lastUsedLogin is not null)
                    {
                        lastUsedLogin.Password = null;
                        Database.@_.Logins.AddOrUpdate(lastUsedLogin);
                    }

                    // ClearTop brings the login activity forward and removes the activities above
                    // it, so Back cannot return to this plant's screens.
                    var intent = new Intent(this, typeof(LoginActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(intent);
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.unreachableNet_message));
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.operationCanceled_message));
                }
                catch (Exception exc)
                {
                    ExceptionManager.Manage(exc);
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.generic_error_message));
                }
            }
        }
    }
}
