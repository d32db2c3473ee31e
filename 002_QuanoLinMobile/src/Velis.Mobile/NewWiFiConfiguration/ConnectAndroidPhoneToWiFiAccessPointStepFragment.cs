/*
 * Builds the view for a wizard step in which the user joins a WiFi access point through the
 * phone's system settings. OnCreateView inflates the layout and wires a button that opens the
 * system WiFi settings screen. It also builds a binding list from Model that shows or hides a skip
 * link according to the model's SkipWiFiConfig flag, fills the link text from an HTML format
 * string, and applies fonts across the view tree.
 */
using static BrineNex.Mobile.WiFiConfiguration.Wizards.ConnectAndroidPhoneToWiFiAccessPointStep;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using UtilsLite.Android;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Infrastructure;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    public class ConnectAndroidPhoneToWiFiAccessPointStepFragment : WizStepFragmentBase, IWizStepFragment<StepModel>
    {
        Android.Views.View m_rootView;
        UIBindingList<StepModel> m_bindingList;

        /// <summary>
        /// Looks the view up again on each access, so it works only after OnCreateView has set
        /// m_rootView.
        /// </summary>
        public TextView linkSkipWiFiConfig => m_rootView.FindViewById<TextView>(Resource.Id.linkSkipWiFiConfig);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_rootView = inflater.Inflate(Resource.Layout.NewWiFiCfg_FragmentConnectAndroidPhoneToWifiAccessPoint, container, false);

            m_rootView.FindViewById<Button>(Resource.Id.btnOpenWiFiSettings).Click += (sender, args) =>
            {
                StartActivity(new Intent(Android.Provider.Settings.ActionWifiSettings));
            };

            m_bindingList = Model.BindingList(this);
            m_bindingList.Binding(x => x.SkipWiFiConfig)
                .ToUIElement(enabled => linkSkipWiFiConfig.Visible(enabled))
                .Add();

            var skipLinkHtmlFormat = Resources.GetString(Resource.String.WiFiCfgCounterBalance_WhatAreYouDoing_HtmlText_Fmt);
            linkSkipWiFiConfig.TextFormatted = Html.FromHtml(skipLinkHtmlFormat.FormatMe(QuanoLin.Mobile.Infrastructure.MyLink.WiFiCfg.SkipWiFiConfig));
            // Without LinkMovementMethod the HTML link would be drawn but would not respond to
            // taps.
            linkSkipWiFiConfig.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;

            FontManager.SetTypefaceRecursive(m_rootView);

            return m_rootView;
        }

        public StepModel Model { get; set; }

        public IUIBindingList UIBindingList => m_bindingList;
    }
}
