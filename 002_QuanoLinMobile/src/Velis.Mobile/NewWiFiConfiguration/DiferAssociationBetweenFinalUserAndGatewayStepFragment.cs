/*
 * Shows the wizard step for putting off the link between the user and the gateway, with only the
 * gateway serial and a Next button. OnCreateView binds the serial and the Next command's state
 * from the step model and sends button clicks to that command. This step has no abort action.
 */
using static BrineNex.Mobile.WiFiConfiguration.Wizards.DiferAssociationBetweenFinalUserAndGatewayStep;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Entities.Velis.Commands;
using UtilsLite.Extensions;
using UtilsLite.Infrastructure;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    public class DiferAssociationBetweenFinalUserAndGatewayStepFragment : WizStepFragmentBase, IWizStepFragment<StepModel>
    {
        Android.Views.View m_rootView;
        UIBindingList<StepModel> m_bindingList;

        /// <summary>
        /// Looked up in the root view on each access, so these work only after OnCreateView has
        /// inflated it.
        /// </summary>
        TextView serialNumber         => m_rootView.FindViewById<TextView>(Resource.Id.lblSerialNumber);
        Button btnNext                => m_rootView.FindViewById<Button>(Resource.Id.btnNext);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_rootView = inflater.Inflate(Resource.Layout.NewWiFiCfg_FragmentDiferAssociationBetweenFinalUserAndGateway, container, false);

            //--- binding
            m_bindingList = Model.BindingList(this);
            m_bindingList.Binding(x => x.GatewaySerial)
                  .ToUIElement(x => serialNumber.Text = x)
                  .Add();
            // Next stays disabled until the model's command allows the user to move on.
            m_bindingList.Binding(x => x.Next)
                .ToUIElement(enabled => btnNext.Enabled = enabled)
                .Add();
            //-------

            //--- ui event
            btnNext.Click += _Handle_BtnClick;
            //------- 

            return m_rootView;
        }

        void _Handle_BtnClick(object sender, System.EventArgs e)
        {
            Model.Next.Execute();
        }

        public IUIBindingList UIBindingList => m_bindingList;

        public StepModel Model { get; set; }
    }
}
