/*
 * Shows the step's layout and binds the Next button's enabled state to the step model's Next
 * command. A click first requests the permissions that MapsFragment.DesiredPermissions lists, and
 * only the request's callback runs Next. Model must be set before the view is created, because
 * OnCreateView builds the binding list from it.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Droid.RuntimePermissions;
using UtilsLite.Patterns.Mvvm;
using static BrineNex.Mobile.WiFiConfiguration.Wizards.AskWiFiScanRuntimePermissionsStep;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    /// <summary>
    /// Explains why the WiFi scan needs the location permission and asks for it; the step goes on once granted.
    /// </summary>
    public class AskWiFiScanRuntimePermissionsStepFragment : WizStepFragmentBase, IWizStepFragment<StepModel>
    {
        View m_rootView;
        UIBindingList<StepModel> m_bindingList;

        /// <summary>
        /// The button is looked up on each access, so it can only be used once OnCreateView has set
        /// m_rootView.
        /// </summary>
        Button btnNext => m_rootView.FindViewById<Button>(Resource.Id.btnNext);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_rootView = inflater.Inflate(Resource.Layout.NewWiFiCfg_FragmentAskWiFiScanRuntimePermissions, container, false);

            // The binding list is created for this fragment and is exposed through UIBindingList.
            m_bindingList = Model.BindingList(this);
            m_bindingList.Binding(x => x.Next)
                .ToUIElement(enabled => btnNext.Enabled = enabled)
                .Add();

            btnNext.Click += _Handle_BtnNext_Click;

            FontManager.SetTypefaceRecursive(m_rootView);
            return m_rootView;
        }

        void _Handle_BtnNext_Click(object sender, EventArgs e)
        {
            // Next runs inside the callback rather than straight after the request, so the step
            // waits for the permission dialog to close.
            RuntimePermissionsService.Current.RequestPermissions(MapsFragment.DesiredPermissions(), granted => Model.Next.Execute());
        }

        /// <summary>
        /// This stays null until OnCreateView has run.
        /// </summary>
        public IUIBindingList UIBindingList => m_bindingList;

        public StepModel Model { get; set; }
    }
}
