/*
 * Shows a yes/no choice and ties each button to one of the step model's commands. Yes is bound to
 * EnterGpsCoords and No is bound to Next. Each button is enabled only while its command allows,
 * and a click executes that command. Model must be assigned before OnCreateView, which builds the
 * bindings from it.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Patterns.Mvvm;
using static BrineNex.Mobile.WiFiConfiguration.Wizards.ConfirmPlantGpsCoordsStep;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    /// <summary>
    /// Asks whether to put the plant on the map: yes opens the map, no registers the gateway without coordinates.
    /// </summary>
    public class ConfirmPlantGpsCoordsStepFragment : WizStepFragmentBase, IWizStepFragment<StepModel>
    {
        View m_rootView;
        UIBindingList<StepModel> m_bindingList;

        /// <summary>
        /// The Yes button is the layout's btnOk and the No button is its btnCancel.
        /// </summary>
        Button btnYes => m_rootView.FindViewById<Button>(Resource.Id.btnOk);
        Button btnNo => m_rootView.FindViewById<Button>(Resource.Id.btnCancel);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_rootView = inflater.Inflate(Resource.Layout.NewWiFiCfg_FragmentConfirmPlantGpsCoords, container, false);

            m_bindingList = Model.BindingList(this);
            // Each binding drives one button's Enabled state, so the two buttons can be enabled
            // independently.
            m_bindingList.Binding(x => x.EnterGpsCoords)
                .ToUIElement(enabled => btnYes.Enabled = enabled)
                .Add();
            m_bindingList.Binding(x => x.Next)
                .ToUIElement(enabled => btnNo.Enabled = enabled)
                .Add();

            btnYes.Click += (sender, e) => Model.EnterGpsCoords.Execute();
            btnNo.Click += (sender, e) => Model.Next.Execute();

            FontManager.SetTypefaceRecursive(m_rootView);
            return m_rootView;
        }

        /// <summary>
        /// This stays null until OnCreateView has created the binding list.
        /// </summary>
        public IUIBindingList UIBindingList => m_bindingList;

        public StepModel Model { get; set; }
    }
}
