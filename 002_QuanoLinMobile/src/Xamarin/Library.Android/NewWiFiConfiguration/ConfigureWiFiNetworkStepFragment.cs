/*
 * Runs one wizard step screen where the user enters Wi-Fi settings: SSID, authentication,
 * password, and either DHCP or a static address, mask, gateway and DNS. OnCreateView inflates the
 * layout and fills the two spinners from model lists. It then registers bindings that push
 * StepModel values into the views and, for editable fields, read trimmed view values back into the
 * model. The buttons forward to the model's Next and Abort commands, and the password icon flips
 * the model's masking flag. A WritingWiFiConfig flag opens or closes a cancellable wait dialog.
 * Model must be set before OnCreateView, because the spinners and bindings read it there.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using UtilsLite;
using UtilsLite.Droid;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Extensions;
using BrineNex.Mobile.WiFiConfiguration;
using static BrineNex.Mobile.WiFiConfiguration.Wizards.ConfigureWiFiNetworkStep;
using QuanoLin.Mobile.Infrastructure;
using System.Threading;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    public class ConfigureWiFiNetworkStepFragment : WizStepFragmentBase,
                                                    IWizStepFragment<StepModel>,
                                                    IUIBindingListHolder,
                                                    IKeyboardVisibilityChangedListener
    {
        private View m_rootView;
        private UIBindingList<StepModel> m_bindingList;
        /// <summary>
        /// Content layout margins captured once at creation, so the original bottom margin can be
        /// restored after the soft keyboard hides.
        /// </summary>
        private Thickness m_margins;
        /// <summary>
        /// Handle of the wait dialog that is open while WritingWiFiConfig is true; it is disposed
        /// and nulled when the flag clears or the fragment stops.
        /// </summary>
        private IDisposable m_waitDialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            m_rootView = inflater.Inflate(Resource.Layout.NewWiFiConfigurationConfigureWiFiNetworkLayout, container, false);

            // The spinner adapters are set before the bindings below, because the Auth and WepAuth
            // bindings select items in these spinners.
            _InitAuthSpinner();
            _InitWepAuthSpinner();

            var lblInsertWifiPasswordLayout = m_rootView.FindViewById<LinearLayout>(Resource.Id.lblInsertWifiPasswordLayout);

            m_bindingList = Model.BindingList(this);

            // The spinner position is cast straight to the enum, so position 2 becomes
            // (eWepAuth)(byte)2. This only lines up when WepAuthList lists its items in the enum's
            // numeric order starting at zero.
            m_bindingList.Binding(x => x.WepAuth)
                         .ToUIElement(x => spWepAuth.SetSelection((int)x))
                         .ToModelProperty(prop => prop.Value = (eWepAuth)(byte)spWepAuth.SelectedItemPosition)
                         .Add();

            m_bindingList.Binding(x => x.Ssid)
                         .ToUIElement(x => txtSsid.UpdateText(x))
                         .ToModelProperty(prop => prop.Value = txtSsid.Text.Trim())
                         .Add();

            // One flag shows or hides both the SSID box and the auth spinner together.
            m_bindingList.Binding(x => x.IsHiddenNetwork)
                         .ToUIElement(x =>
                         {
                             txtSsid.VisibleOrGone(x);
                             spWifiAuth.VisibleOrGone(x);
                         })
                         .Add();

            m_bindingList.Binding(x => x.EnterPasswordPromptVisible)
                         .ToUIElement(x => lblInsertWifiPasswordLayout.VisibleOrGone(x))
                         .Add();

            // Two-way link between the checkbox and the model's DHCP flag; the binding below uses
            // the same flag to show or hide the static IP fields.
            m_bindingList.Binding(x => x.Dhcp)
                         .ToUIElement(x => chkDhcp.Checked = x)
                         .ToModelProperty(prop => prop.Value = chkDhcp.Checked)
                         .Add();

            // Static address fields are shown only when DHCP is off.
            m_bindingList.Binding(x => x.Dhcp)
                         .ToUIElement(x => noDhcpLayout.VisibleOrGone(!x))
                         .Add();

            // Reading back casts SelectedItem to SpinnerItem<eWiFiAuth>. That cast holds because
            // _InitAuthSpinner fills this adapter with only such items.
            m_bindingList.Binding(x => x.Auth)
                         .ToUIElement(x => spWifiAuth.SelectedValue(x))
                         .ToModelProperty(prop => prop.Value = ((SpinnerItem<eWiFiAuth>)spWifiAuth.SelectedItem).Value)
                         .Add();

            m_bindingList.Binding(x => x.WepAuthVisible)
                         .ToUIElement(x => spWepAuth.VisibleOrGone(x))
                         .Add();

            m_bindingList.Binding(x => x.WiFiPassword)
                         .ToUIElement(txtWifiPassword.UpdateText)
                         .ToModelProperty(prop => prop.Value = txtWifiPassword.Text.Trim())
                         .Add();

            m_bindingList.Binding(x => x.Address)
                         .ToUIElement(x => txtAddress.UpdateText(x))
                         .ToModelProperty(prop => prop.Value = txtAddress.Text.Trim())
                         .Add();

            m_bindingList.Binding(x => x.NetworkMask)
                         .ToUIElement(x => txtNetworkMask.UpdateText(x))
                         .ToModelProperty(prop => prop.Value = txtNetworkMask.Text.Trim())
                         .Add();

            m_bindingList.Binding(x => x.Gateway)
                         .ToUIElement(x => txtGateway.UpdateText(x))
                         .ToModelProperty(prop => prop.Value = txtGateway.Text.Trim())
                         .Add();

            m_bindingList.Binding(x => x.Dns)
                         .ToUIElement(x => txtDns.UpdateText(x))
                         .ToModelProperty(prop => prop.Value = txtDns.Text.Trim())
                         .Add();

            m_bindingList.Binding(x => x.WiFiPasswordVisible)
                         .ToUIElement(x =>
                         {
                             txtWifiPassword.VisibleOrGone(x);
                             btnShowPassword.VisibleOrGone(x);
                         })
                         .Add();

            m_bindingList.Binding(x => x.Next)
                         .ToUIElement(enabled => btnNext.Enabled = enabled)
                         .Add();

            // The bound value is ignored; _ToggleVisibilityPassword re-reads
            // Model.PasswordMasked.Value itself.
            m_bindingList.Binding(x => x.PasswordMasked)
                         .ToUIElement(x => _ToggleVisibilityPassword(txtWifiPassword))
                         .Add();

            m_bindingList.Binding(x=>x.WritingWiFiConfig)
                         .ToUIElement(writing=>
             {
                 if (writing)
                 {
                     // A new token source is created each time writing starts and is handed to the
                     // wait dialog. If the dialog cancels it, the registered callback clears
                     // WritingWiFiConfig, which runs the else branch below and closes the dialog.
                     var cts = new CancellationTokenSource();
                     m_waitDialog = MessageBox.ShowWait(Activity, cts, Resources.GetString(Resource.String.PleaseWait));
                     cts.Token.Register(()=> 
                     {
                         Model.WritingWiFiConfig.Value = false;
                     });
                 }
                 else
                 {
                     // The flag can be cleared from the token callback or from model code, not
                     // necessarily on the UI thread, so disposal is marshalled there.
                     Activity.RunOnUiThreadIfRequired(() =>
                     {
                         m_waitDialog?.Dispose();
                         m_waitDialog = null;
                     });
                 }
             }).Add();

            btnAbort.Click += _Handle_BtnAbort_Click;
            btnNext.Click += _Handle_BtnNext_Click;
            btnShowPassword.Click += (o, e) => _SwitchVisibilityPassword();

            // Every string property of the model is turned from null into empty before the dirty
            // state is reset. The normalization done here is then not left marked as a change.
            Model.ObservableProperties.OfType<ObservableProperty<string>>().Each(prop => prop.SetEmptyIfNull());
            Model.ResetDirty();

            FontManager.SetTypefaceRecursive(m_rootView);

            // Margins are read once, after inflation, from the content layout that
            // OnKeyboardVisibilityChanged later adjusts.
            m_margins = m_rootView.FindViewById<LinearLayout>(Resource.Id.wizContentLayout).GetMargins();

            return m_rootView;
        }

        public override void OnStop()
        {
            base.OnStop();
            // Closes any open wait dialog so it does not outlive the stopped fragment;
            // WritingWiFiConfig itself is left unchanged.
            m_waitDialog?.Dispose();
            m_waitDialog = null;
        }

        private void _InitWepAuthSpinner()
        {
            // Only the Values of WepAuthList are shown, so the selected position is the only link
            // back to the enum in the WepAuth binding.
            var spinnerArrayAdapter = new ArrayAdapter(Activity, Resource.Layout.WizShellSpinnerItemLayout, Model.WepAuthList.Value.Select(x => x.Value).ToList());

            spinnerArrayAdapter.SetDropDownViewResource(Resource.Layout.WizShellSpinnerItemLayout);

            spWepAuth.Adapter = spinnerArrayAdapter;
        }

        private void _InitAuthSpinner()
        {
            // Each AuthList key/value pair becomes a SpinnerItem carrying the eWiFiAuth key, which
            // the Auth binding reads back from the selected item.
            var wifiAuthItems = Model.AuthList.Value.Select(x => new SpinnerItem<eWiFiAuth>(x.Key, x.Value));

            var spinnerArrayAdapter = new ArrayAdapter(Activity, Resource.Layout.WizShellSpinnerItemLayout, wifiAuthItems.ToList());

            spinnerArrayAdapter.SetDropDownViewResource(Resource.Layout.WizShellSpinnerItemLayout);

            spWifiAuth.Adapter = spinnerArrayAdapter;
            // Starts on the first item; the Auth binding then selects the model's current value.
            spWifiAuth.SetSelection(0);
        }

        private void _Handle_BtnNext_Click(object sender, EventArgs e)
        {
            Model.Next.Execute();
        }

        private void _Handle_BtnAbort_Click(object sender, EventArgs e)
        {
            // Abort runs only after the user confirms; passing null means declining does nothing.
            MessageBox.ShowConfirm(Activity,Resources.GetString(Resource.String.AskForAborting), () => Model.Abort.Execute(), null);
        }

        public IUIBindingList UIBindingList => m_bindingList;

        public StepModel Model { get; set; }

        private void _SwitchVisibilityPassword()
        {
            Model.PasswordMasked.Toggle();
        }

        /// <summary>
        /// Applies the current masking flag to the field's input type. Masked uses the text class
        /// with the password variation, and unmasked uses the visible-password variation alone.
        /// Both branches move the cursor to the end of the existing text.
        /// </summary>
        private void _ToggleVisibilityPassword(EditText field)
        {
            if (Model.PasswordMasked.Value)
            {
                field.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                field.SetSelection(field.Text.Length);
            }
            else
            {
                field.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
                field.SetSelection(field.Text.Length);
            }
        }

        /// <summary>
        /// While the keyboard is visible, the WiFiCfgKeyboard layout is hidden and the content's
        /// bottom margin drops to 0. When it hides, the layout returns and the margin is restored
        /// from m_margins; for example, a captured bottom of 24 goes back to 24.
        /// </summary>
        public void OnKeyboardVisibilityChanged(bool visible)
        {
            m_rootView.FindViewById<LinearLayout>(Resource.Id.WiFiCfgKeyboard).VisibleOrGone(!visible);
            var bottomMargin = visible ? 0 : m_margins.Bottom;

            m_rootView.FindViewById<LinearLayout>(Resource.Id.wizContentLayout).SetMargins(bottom: bottomMargin);
        }

        /// <summary>
        /// Each view property calls FindViewById on every access, with no caching. They are only
        /// usable after OnCreateView has assigned m_rootView.
        /// </summary>
        Spinner spWifiAuth => m_rootView.FindViewById<Spinner>(Resource.Id.spWifiAuth);
        Spinner spWepAuth => m_rootView.FindViewById<Spinner>(Resource.Id.spWepAuth);
        EditText txtSsid => m_rootView.FindViewById<EditText>(Resource.Id.txtSsid);
        CheckBox chkDhcp => m_rootView.FindViewById<CheckBox>(Resource.Id.chkDhcp);
        LinearLayout noDhcpLayout => m_rootView.FindViewById<LinearLayout>(Resource.Id.noDhcpLayout);
        EditText txtWifiPassword => m_rootView.FindViewById<EditText>(Resource.Id.txtWifiPassword);
        EditText txtAddress => m_rootView.FindViewById<EditText>(Resource.Id.txtAddress);
        EditText txtNetworkMask => m_rootView.FindViewById<EditText>(Resource.Id.txtNetworkMask);
        EditText txtGateway => m_rootView.FindViewById<EditText>(Resource.Id.txtGateway);
        EditText txtDns => m_rootView.FindViewById<EditText>(Resource.Id.txtDns);
        Button btnAbort => m_rootView.FindViewById<Button>(Resource.Id.btnAbort);
        Button btnNext => m_rootView.FindViewById<Button>(Resource.Id.btnNext);
        ImageView btnShowPassword => m_rootView.FindViewById<ImageView>(Resource.Id.btnShowPassword);
    }
}
