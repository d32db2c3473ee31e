/*
 * Implements an Android wizard step where the user enters a gateway serial, a nickname, a country,
 * up to three nested region levels and an address. OnCreateView inflates the layout, creates the
 * spinner helpers and builds a binding list against the step model. Through that list, model
 * changes update widgets and widget values are written back into model properties. It also wires
 * the Next and Abort buttons to the model's commands. OnStart then initializes the four spinners
 * with their load actions, so it relies on OnCreateView having run first. Keyboard visibility
 * changes hide the plant section and remove the bottom margin recorded at creation.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using BrineNex.Mobile.WiFiConfiguration.Wizards;
using static BrineNex.Mobile.WiFiConfiguration.Wizards.EnterPlantDataStep;
using QuanoLin.Mobile.Presentation.Site;
using UtilsLite.Droid;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    public class EnterPlantDataStepFragment : WizStepFragmentBase,
        IWizStepFragment<StepModel>,
        IPropertyChangedListener,
        IUIBindingListHolder,
        IKeyboardVisibilityChangedListener
    {
        /// <summary>
        /// Inflated layout; every control property below calls FindViewById on it at each access,
        /// so they are usable only after OnCreateView has assigned it.
        /// </summary>
        private View m_rootView;
        private UIBindingList<StepModel> m_bindingList;

        /// <summary>
        /// Shared by the Admin1, Admin2 and City spinners, while countries get their own helper.
        /// </summary>
        private MvvmSpinnerHelper<GeonameItem> m_spinnerHelper;
        private MvvmSpinnerHelper<CountryItem> m_countrySpinnerHelper;

        private Spinner cbCountry
        {
            get { return m_rootView.FindViewById<Spinner>(Resource.Id.cbCountry); }
        }
        private Spinner cbAdmin1
        {
            get { return m_rootView.FindViewById<Spinner>(Resource.Id.cbAdmin1); }
        }
        private Spinner cbAdmin2
        {
            get { return m_rootView.FindViewById<Spinner>(Resource.Id.cbAdmin2); }
        }
        private Spinner cbCity
        {
            get { return m_rootView.FindViewById<Spinner>(Resource.Id.cbCity); }
        }
        private EditText txtGatewaySerial
        {
            get { return m_rootView.FindViewById<EditText>(Resource.Id.txtGatewaySerial); }
        }
        private EditText txtAddress
        {
            get { return m_rootView.FindViewById<EditText>(Resource.Id.txtAddress); }
        }
        private Button btnNext
        {
            get { return m_rootView.FindViewById<Button>(Resource.Id.btnNext); }
        }
        private Button btnAbort
        {
            get { return m_rootView.FindViewById<Button>(Resource.Id.btnAbort); }
        }
        private EditText txtNickname
        {
            get { return m_rootView.FindViewById<EditText>(Resource.Id.txtNickname); }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Geoname items count as equal when their Id values match, not by reference.
            m_spinnerHelper = new MvvmSpinnerHelper<GeonameItem>(
              idSpinnerItemTextView: Resource.Layout.SpinnerItem,
              fnEquals: (x, y) => x.Id == y.Id);

            // Countries are compared by Code instead.
            m_countrySpinnerHelper = new MvvmSpinnerHelper<CountryItem>(
              idSpinnerItemTextView: Resource.Layout.SpinnerItem,
              fnEquals: (x, y) => x.Code == y.Code);

            m_rootView = inflater.Inflate(Resource.Layout.ConfigurationNewEnterPlantDataStep, container, false);

            // Created after inflation because the UI lambdas below dereference m_rootView through
            // the control properties.
            m_bindingList = this.Model.BindingList(this);

            // Two-way binding: ToUIElement pushes the model value into the text box,
            // ToModelProperty reads the typed text back.
            m_bindingList.Binding(x => x.GatewaySerial)
                .ToUIElement(x => txtGatewaySerial.UpdateText(x))
                .ToModelProperty(prop => prop.Value = txtGatewaySerial.Text)
                .Add();

            m_bindingList.Binding(x => x.Nickname)
                .ToUIElement(x => txtNickname.UpdateText(x))
                .ToModelProperty(prop => prop.Value = txtNickname.Text)
                .Add();

            // When GatewaySerialEditable is false the serial field is set to Gone, not merely
            // disabled.
            m_bindingList.Binding(x => x.GatewaySerialEditable)
                .ToUIElement(editable => txtGatewaySerial.VisibleOrGone(editable))
                .Add();

            m_bindingList.Binding(x => x.Next)
                .ToUIElement(enabled => btnNext.Enabled = enabled)
                .Add();

            m_bindingList.Binding(x => x.Abort)
                .ToUIElement(enabled => btnAbort.Enabled = enabled)
                .Add();

            // Country binds only toward the model here; its UI direction is declared in a separate
            // binding further down.
            m_bindingList.Binding(x => x.Country)
                .ToModelProperty(prop => prop.Value = cbCountry.SelectedItem.UnwrapAs<CountryItem>())
                .Add();

            // The UI callback ignores the new item and just asks the shared helper to refresh the
            // spinner.
            m_bindingList.Binding(x => x.Admin1)
                .ToModelProperty(prop => prop.Value = cbAdmin1.SelectedItem.UnwrapAs<GeonameItem>())
                .ToUIElement(item => m_spinnerHelper.UpdateSpinner(cbAdmin1, Activity))
                .Add();

            m_bindingList.Binding(x => x.Admin2)
                .ToModelProperty(prop => prop.Value = cbAdmin2.SelectedItem.UnwrapAs<GeonameItem>())
                .ToUIElement(item => m_spinnerHelper.UpdateSpinner(cbAdmin2, Activity))
                .Add();

            m_bindingList.Binding(x => x.City)
                .ToModelProperty(prop => prop.Value = cbCity.SelectedItem.UnwrapAs<GeonameItem>())
                .ToUIElement(item => m_spinnerHelper.UpdateSpinner(cbCity, Activity))
                .Add();

            // A change to the selected country and a change to the country list both refresh the
            // same spinner.
            m_bindingList.Binding(x => x.Country)
                .ToUIElement(list => m_countrySpinnerHelper.UpdateSpinner(cbCountry, Activity))
                .Add();

            m_bindingList.Binding(x => x.CountryList)
                .ToUIElement(list => m_countrySpinnerHelper.UpdateSpinner(cbCountry, Activity))
                .Add();

            m_bindingList.Binding(x => x.Admin1List)
                .ToUIElement(list => m_spinnerHelper.UpdateSpinner(cbAdmin1, Activity))
                .Add();

            m_bindingList.Binding(x => x.Admin2List)
                .ToUIElement(list => m_spinnerHelper.UpdateSpinner(cbAdmin2, Activity))
                .Add();

            m_bindingList.Binding(x => x.CityList)
                .ToUIElement(list => m_spinnerHelper.UpdateSpinner(cbCity, Activity))
                .Add();

            // The address is trimmed when read back, so " Main St " is stored as "Main St".
            m_bindingList.Binding(x => x.Address)
                .ToModelProperty(prop => prop.Value = txtAddress.Text.Trim())
                .ToUIElement(val => txtAddress.UpdateText(val))
                .Add();

            m_bindingList.Binding(x => x.Admin1Visible)
                .ToUIElement(val => cbAdmin1.VisibleOrGone(val))
                .Add();

            m_bindingList.Binding(x => x.Admin2Visible)
                .ToUIElement(val => cbAdmin2.VisibleOrGone(val))
                .Add();

            m_bindingList.Binding(x => x.CityVisible)
                .ToUIElement(val => cbCity.VisibleOrGone(val))
                .Add();

            m_bindingList.Binding(x => x.AddressVisible)
                .ToUIElement(val => txtAddress.VisibleOrGone(val))
                .Add();

            // Next runs the model command at once, while Abort first asks for confirmation.
            btnNext.Click += (sender, args) =>
            {
                this.Model.Next.Execute();
            };

            btnAbort.Click += (sender, args) =>
            {
                // The abort command runs only from the confirm callback; null is passed as the
                // other action.
                MessageBox.ShowConfirm(Activity, Resources.GetString(Resource.String.CONFIRM_ABORT_OPERATION), () =>
                {
                    this.Model.Abort.Execute();
                }, null);
            };

            // Bottom margin of the values block is captured once here so
            // OnKeyboardVisibilityChanged can restore it later.
            m_margins = m_rootView.FindViewById<LinearLayout>(Resource.Id.llValues).GetMargins();

            FontManager.SetTypefaceRecursive(m_rootView);

            return m_rootView;
        }

        //When started (after having gone away and came back)
        public override void OnStart()
        {
            // The country spinner loads through Model.Init, and each region spinner through its
            // own load action, prompt text, selected item and list.
            m_countrySpinnerHelper.EnsureInitialized(cbCountry, Activity, Resources.GetString(Resource.String.COUNTRY), Model.Init,
                Model.Country, Model.CountryList);
            m_spinnerHelper.EnsureInitialized(cbAdmin1, Activity, Resources.GetString(Resource.String.STATEPROVINCE), Model.LoadAdmin1, Model.Admin1, Model.Admin1List);
            // Admin2 is labelled with the CITY string and the City spinner with NEIGHBOURHOOD.
            m_spinnerHelper.EnsureInitialized(cbAdmin2, Activity, Resources.GetString(Resource.String.CITY), Model.LoadAdmin2, Model.Admin2, Model.Admin2List);
            m_spinnerHelper.EnsureInitialized(cbCity, Activity, Resources.GetString(Resource.String.NEIGHBOURHOOD), Model.LoadCities, Model.City, Model.CityList);

            base.OnStart();
        }

        public IUIBindingList UIBindingList { get { return m_bindingList; } }

        public StepModel Model { get; set; }


        /// <summary>
        /// Margins of llValues as inflated; only the Bottom value is read back.
        /// </summary>
        private Thickness m_margins;

        /// <summary>
        /// If visible is true, the plant section is Gone and the bottom margin becomes 0; if false,
        /// the section returns and the saved bottom margin is reapplied.
        /// </summary>
        public void OnKeyboardVisibilityChanged(bool visible)
        {
            m_rootView.FindViewById<LinearLayout>(Resource.Id.llPlant).VisibleOrGone(!visible);
            int bottomMargin = visible ? 0 : m_margins.Bottom;
            m_rootView.FindViewById<LinearLayout>(Resource.Id.llValues).SetMargins(bottom: bottomMargin);
        }

        public override bool IsProductRegistrationStep
        {
            get
            {
                // This step always reports itself as a product registration step.
                return true;
            }
        }
    }
}
