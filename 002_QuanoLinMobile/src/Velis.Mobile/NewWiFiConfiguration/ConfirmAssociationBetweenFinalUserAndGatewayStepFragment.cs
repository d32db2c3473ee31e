/*
 * Shows a wizard step where the user confirms linking their account to a gateway, with the gateway
 * serial, account name and display name plus Next and Abort buttons. OnCreateView binds the step
 * model's values to the labels and the Next command's state to its button, so the model drives the
 * screen. Clicks go straight back to the model's commands. Model must be set before the view is
 * created, since the bindings start from it.
 */
using static BrineNex.Mobile.WiFiConfiguration.Wizards.ConfirmAssociationBetweenFinalUserAndGatewayStep;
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
    public class ConfirmAssociationBetweenFinalUserAndGatewayStepFragment : WizStepFragmentBase, IWizStepFragment<StepModel>
    {
        Android.Views.View m_rootView;
        UIBindingList<StepModel> m_bindingList;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The root view is inflated without attaching it to the container and is kept, because
            // every control accessor below searches inside it.
            m_rootView = inflater.Inflate(Resource.Layout.NewWiFiCfg_FragmentConfirmAssociationBetweenFinalUserAndGateway, container, false);

            m_bindingList = Model.BindingList(this);
            // Pattern for the user name label, so the name is shown inside parentheses.
            const string textMail = "({0})";

            //--- binding
            m_bindingList.Binding(x => x.GatewaySerial)
                  .ToUIElement(x => lblSerialNumber.Text = x)
                  .Add();
            m_bindingList.Binding(x => x.UserName)
                  .ToUIElement(x => lblEmail.Text = textMail.FormatMe(x))
                  .Add();
            m_bindingList.Binding(x => x.UserDisplayName)
                  .ToUIElement(x => lblNameAndSurname.Text = x)
                  .Add();
            // The button's enabled state follows the Next command, so the user can only go forward
            // once the model allows it.
            m_bindingList.Binding(x => x.Next)
                .ToUIElement(enabled => btnNext.Enabled = enabled)
                .Add();
            //-------

            //--- ui event
            btnAbort.Click += _Handle_BtnAbort_Click;
            btnNext.Click  += _Handle_BtnNext_Click;
            //-------

            return m_rootView;
        }

        void _Handle_BtnNext_Click(object sender, System.EventArgs e)
        {
            Model.Next.Execute();
        }

        void _Handle_BtnAbort_Click(object sender, System.EventArgs e)
        {
            Model.Abort.Execute();
        }

        public IUIBindingList UIBindingList => m_bindingList;

        public StepModel Model { get; set; }

        /// <summary>
        /// Tells the wizard base class that this step belongs to product registration.
        /// </summary>
        public override bool IsProductRegistrationStep => true;

        /// <summary>
        /// Each accessor calls FindViewById on every use, so it works only after OnCreateView has
        /// set the root view.
        /// </summary>
        TextView lblSerialNumber     => m_rootView.FindViewById<TextView>(Resource.Id.lblSerialNumber);
        TextView lblNameAndSurname   => m_rootView.FindViewById<TextView>(Resource.Id.lblNameAndSurname);
        TextView lblEmail => m_rootView.FindViewById<TextView>(Resource.Id.lblEmail);
        Button   btnAbort => m_rootView.FindViewById<Button>(Resource.Id.btnAbort);
        Button   btnNext  => m_rootView.FindViewById<Button>(Resource.Id.btnNext);
    }
}
