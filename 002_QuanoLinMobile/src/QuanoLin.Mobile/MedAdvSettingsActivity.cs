/*
 * Screen for a Med plant's advanced settings, showing the maximum temperature and an
 * anti-legionella check box bound to an injected view model. The user picks a new maximum in a
 * numeric popup and saves through the view model's Save command. OnCreate builds a binding list;
 * model changes reach the widgets through OnPropertyChanged, which also shows user messages, and
 * check box changes are pushed back into the model. Database events are listened to only between
 * OnStart and OnStop. The Saving flag opens and closes a wait popup that is given the same
 * cancellation source whose token goes to Save.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Presentation.MedSettings;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile
{
    /// <summary>
    /// Advanced settings of a Med plant: maximum temperature and anti-legionella
    /// </summary>
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MedAdvSettingsActivity : FragmentActivityBase,
                                          IPropertyChangedListener
    {
        public readonly Injectable<MedAdvSettingsViewModel> ViewModel = new Injectable<MedAdvSettingsViewModel>();
        UIBindingList<MedAdvSettingsViewModel>     m_bindingList;
        /// <summary>
        /// Created anew on each save; the wait popup is given this source while Save gets its
        /// token.
        /// </summary>
        CancellationTokenSource m_cancelTokenSource;
        /// <summary>
        /// Set only while a wait popup is up, and cleared when Saving turns false.
        /// </summary>
        private IDisposable m_waitPopup;


        #region Widgets

        public TextView MaxTemp
        {
            get { return FindViewById<TextView>(Resource.Id.MedAdvSettings_TxtMaxTemp); }
        }

        public CheckBox ChkAntilegionella
        {
            get { return FindViewById<CheckBox>(Resource.Id.MedAdvSettings_ChkAntilegionella); }
        }

        public Button BtnSave
        {
            get { return FindViewById<Button>(Resource.Id.MedAdvSettings_BtnSave); }
        }

        public ImageView BtnBack
        {
            get { return FindViewById<ImageView>(Resource.Id.MedAdvSettings_BtnBack); }
        }

        public LinearLayout MainView
        {
            get { return FindViewById<LinearLayout>(Resource.Id.MedAdvSettings_MainView); }
        }

        #endregion


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MedAdvSettings);

            FontManager.SetTypefaceRecursive(this.MainView);
            // The back image acts like the system back key.
            this.BtnBack.Click += (o, e) => OnBackPressed();
            this.MaxTemp.Click += _Handle_OpenPopUp_SetMaxTemperature;
            this.BtnSave.Click += _Handle_Save_Click;
            // Assignment replaces every other paint flag on the text, leaving only the underline.
            this.MaxTemp.PaintFlags = PaintFlags.UnderlineText;

            m_bindingList = ViewModel.@_.BindingList(this);

            // Two-way: the model value sets the check box, and ToModelProperty copies Checked back
            // whenever PropagateUIChangesToModel runs.
            m_bindingList.Binding(x => x.AntiLegionellaEnabled)
                         .ToUIElement(set: x => this.ChkAntilegionella.Checked = x)
                         .ToModelProperty(prop => prop.Value = this.ChkAntilegionella.Checked)
                         .Add();

            // Read once at creation; a later change of IsVisible does not show or hide the check
            // box.
            this.ChkAntilegionella.Visibility = ViewModel.@_.AntiLegionellaEnabled.IsVisible.Value ? ViewStates.Visible : ViewStates.Gone;

            // One-way: the text changes only when MaxTemperature changes, e.g. after the popup
            // result is stored.
            m_bindingList.Binding(x => x.MaxTemperature)
                         .ToUIElement(set: x => MaxTemp.Text = _FormatTemperature(x))
                         .Add();

            // True opens the wait popup with the current token source and false disposes it; the
            // null check keeps a false that comes before any save from failing.
            m_bindingList.Binding(x => x.Saving)
                         .ToUIElement(set: saving =>
                                           {
                                              if (saving)
                                              {
                                                 this.m_waitPopup = MessageBox.ShowWait(this, this.m_cancelTokenSource);
                                              }
                                              else if (this.m_waitPopup is not null)
                                              {
                                                 this.m_waitPopup.Dispose();
                                                 this.m_waitPopup = null;
                                              }
                                           })
                         .Add();
            // Pushes the current model values into the widgets once, before any change event.
            m_bindingList.RefreshUI();

            // Hooked after RefreshUI, so setting Checked during the first refresh does not write
            // straight back to the model.
            this.ChkAntilegionella.CheckedChange += (s, e) => m_bindingList.PropagateUIChangesToModel();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Paired with the stop in OnStop, so listening lasts only while the screen is visible.
            ViewModel.@_.StartListeningDbEvents();
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModel.@_.StopListeningDbEvents();
        }

        void _Handle_OpenPopUp_SetMaxTemperature(object sender, EventArgs e)
        {
            // The popup gets integer bounds and value, so decimals are cut: a bound of 65.5 is
            // sent as 65.
            var intent = new Intent(this, typeof(NumericUpDownPopupActivity));
            intent.PutExtra(NumericUpDownPopupActivity.IntentKeys.Title, base.Resources.GetString(Resource.String.maxTemperature));
            intent.PutExtra(NumericUpDownPopupActivity.IntentKeys.Step, 1);
            intent.PutExtra(NumericUpDownPopupActivity.IntentKeys.LowerBound, (int)ViewModel.@_.MaxTemperatureRange.Value.LowerBound);
            intent.PutExtra(NumericUpDownPopupActivity.IntentKeys.UpperBound, (int)ViewModel.@_.MaxTemperatureRange.Value.UpperBound);
            intent.PutExtra(NumericUpDownPopupActivity.IntentKeys.InputValue, (int)ViewModel.@_.MaxTemperature.Value);
            _StartActivityForResult(intent, (result, data, activity) =>
                                            {
                                               if (result == Result.Ok)
                                               {
                                                  // -1 is the default for a missing extra, which the
                                                  // assertion below catches.
                                                  var newValue = (decimal)data.GetIntExtra(NumericUpDownPopupActivity.IntentKeys.OutPutValue, -1);
                                                  Check.That<Assertion>().WithId("261210185001").IsTrue(newValue != -1);

                                                  ViewModel.@_.MaxTemperature.Value = newValue;
                                               }
                                            });
        }

        void _Handle_Save_Click(object sender, EventArgs e)
        {
            // Demo mode skips the connection check; when offline, the internet-unreachable text is
            // shown and no save starts.
            if (!AppState.DemoMode && !ConnectivityChecker.IsInternetReachable())
            {
                MessageBox.ShowInfo(this, Resources.GetString(Resource.String.msgInternetUnreachable));
                return;
            }

            // A new source per save, so the wait popup and Save share a token that belongs to this
            // save alone.
            m_cancelTokenSource = new CancellationTokenSource();
            ViewModel.@_.Save.Execute(m_cancelTokenSource.Token);
        }

        public void OnPropertyChanged(VwModel sender, string propertyName)
        {
            // Model events may come from another thread, so binding updates and messages are moved
            // to the UI thread.
            this.RunOnUiThreadIfRequired(() =>
                                         {
                                            m_bindingList.PropagateModelChangesToUI(sender, propertyName);
                                            // Runs after the widgets are updated and shows
                                            // something only when the change is to the model's
                                            // UserMessage.
                                            MessageBox.EventuallyShowMessage(this, sender, propertyName);
                                         });
        }

        static string _FormatTemperature(decimal value)
        {
            // The cast cuts the fraction: 55.9 shows as "55°C".
            return ((int)value) + "°C";
        }
    }
}
