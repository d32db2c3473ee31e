/*
 * Shows a picker listing the preset and user-defined scenarios for a weekly plan, and returns the
 * one the user taps. OnCreate reads the plan from the intent and finds the stored scenario that
 * matches it, so that scenario's button starts checked. It then wires the preset scenarios to two
 * fixed toggle buttons and adds one fragment for each user-defined scenario. Every button sends
 * its click to one shared handler, which clears all checks, marks the sender and finishes the
 * activity with the scenario name as an Ok result. Deleting a user-defined scenario first asks for
 * confirmation, then removes its fragment from the screen, from the tracked list and from the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Infrastructure;
using Android.App;
using Android.Support.V4.App;
using Android.Widget;
using BrineNex.Common.Utils;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Extensions;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;


using UtilsLite.Patterns;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using TempDataRegistry = UtilsLite.TempDataRegistry;

namespace QuanoLin.Mobile.TimeProgramming
{
    [Activity(Theme="@style/Theme.Transparent")]
    public class ScenariosActivity : FragmentActivityBase
    {
        /// <summary>
        /// Names of the intent extras: WeeklyPlan carries a TempDataRegistry handle id for the plan
        /// being edited, and ResultScenario carries the chosen scenario name back in the result
        /// intent.
        /// </summary>
        public class IntentKeys
        {
            public const string WeeklyPlan = "WeeklyPlan";
            public const string ResultScenario = "ResultScenario";
        }

        #region Overrides of Activity
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ScenariosActivity);

            // Assign font to this activity.
            var rootView = FindViewById(Resource.Id.LayoutRoot);
            FontManager.SetTypefaceRecursive(rootView);


            // The learning button closes the picker without calling SetResult, so the caller
            // receives Android's default canceled result and no scenario.
            FindViewById(Resource.Id.LearningButton).Click += (o, e) => Finish();

            var weeklyPlanId = Intent.GetStringExtra(IntentKeys.WeeklyPlan);
            string preselectedScenarioName;
            // The string extra is cast to a registry handle, and the plan is only read inside the
            // using block, before the handle is disposed.
            using (var weeklyPlanHandle = (TempDataRegistry.Handle<WeeklyPlan>) weeklyPlanId)
            {
                Scenario scenario = m_database.Value.Scenarios.Matching(weeklyPlanHandle.GetObject()).FirstOrDefault();
                // When no stored scenario matches the plan, an empty name is used in the check
                // comparisons below.
                preselectedScenarioName = scenario != null ? scenario.Name : string.Empty;
            }

            IEnumerable<Scenario> scenarios = m_database.Value.Scenarios.Standard();

            #region Standard scenarios

            // A calculator exists only when the device type uses temperature as its setpoint; in
            // that case each preset's showers get a temperature derived from their quantity before
            // the buttons are set up.
            IWheCalculator calculator = null;
            if (WheTypeHelper.UseTemperatureAsSetpoint(AppState.WheType))
            {
                calculator = m_wheCalculatorFactory.Value.Create(AppState.CurrentGatewayId);
            }

            foreach (Scenario value in scenarios)
            {
                if (calculator != null)
                {
                    // Flattens the preset's per-day shower entries and overwrites their
                    // Temperature in place.
                    value.WeeklyPlan.SelectMany(x => x.Value).Each(shw => shw.Temperature = calculator.TemperatureFromShowers(shw.Quantity));
                }

                // Only the two preset names map to buttons; any other name keeps -1, and the
                // assertion below requires the lookup to yield a button.
                int scenarioButtonId = -1;

                if (value.Name == "__Preset1__")
                {
                    scenarioButtonId = Resource.Id.RememberMeButton;
                }

                if (value.Name == "__Preset2__")
                {
                    scenarioButtonId = Resource.Id.HolidaysButton;
                }

                var button = FindViewById<ToggleButton>(scenarioButtonId);
                Check.That<Assertion>().WithId("150309104221").IsNotNull(button);

                // The tag keeps the scenario name so the shared click handler can read it back as
                // the result.
                button.Tag = value.Name;
                button.Click += _Handle_ScenarioButtons_Click;

                m_standardScenarioButtons.Add(button);

                button.Checked = value.Name == preselectedScenarioName;
            }

            #endregion

            #region User-defined scenarios

            // All user-defined buttons are queued in a single transaction, which is committed
            // after the loop.
            FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();

            scenarios = m_database.Value.Scenarios.UserDefined();
            foreach (Scenario value in scenarios)
            {
                CustomScenarioButtonFragment btn = _AddCustomScenarioButton(fragmentTransaction, value.Name, value.Name);
                btn.SetCheckedButton(value.Name == preselectedScenarioName);
            }

            // Update fragment container content.
            fragmentTransaction.Commit();
            #endregion
        }

        /// <summary>
        /// Creates the fragment button for one user-defined scenario, hooks both its events, tracks
        /// it for later unchecking and deletion, and queues it in the container under the tag id;
        /// the caller must commit the transaction.
        /// </summary>
        private CustomScenarioButtonFragment _AddCustomScenarioButton(FragmentTransaction fragmentTx, string text, string id)
        {
            var fragment = new CustomScenarioButtonFragment(text, id);
            fragment.ScenarioButtonClick += _Handle_ScenarioButtons_Click;
            fragment.DeleteButtonClick += _Handle_DeleteScenarioButtons_Click;

            m_customScenarioButtons.Add(fragment);
            fragmentTx.Add(Resource.Id.CustomScenariosFragmentContainer, fragment, id);
            return fragment;
        }

        #endregion

        #region Userdefined scenarios click handler

        private void _Handle_DeleteScenarioButtons_Click(object sender, EventArgs e)
        {
            // Nothing changes until the user confirms; no action is passed for the cancel case.
            MessageBox.ShowConfirm(this, Resources.GetText(Resource.String.fgd_message_confirm_deletion_of_custom_scenario), () =>
            {
                // The sender is the delete image, and its Tag holds the scenario name.
                var button = (ImageView) sender;
                var scenarioName = button.Tag.ToString();

                // The fragment is looked up and hidden before it leaves the list, because First
                // throws once no tracked fragment carries the name.
                m_customScenarioButtons.First(x => x.Tag == scenarioName).Hide();
                m_customScenarioButtons.RemoveWhere(x => x.Tag == scenarioName);

                button.Visibility = Android.Views.ViewStates.Gone;

                m_database.Value.Scenarios.Remove(scenarioName);
            }, null);
        }

        /// <summary>
        /// Serves both kinds of button: the sender is either a standard ToggleButton or a
        /// CustomScenarioButtonFragment, and only the matching branch sets the name.
        /// </summary>
        private void _Handle_ScenarioButtons_Click(object sender, EventArgs e)
        {
            // Remove "Checked" from containers.
            foreach (var button in m_standardScenarioButtons)
            {
                button.Checked = false;
            }

            foreach (var button in m_customScenarioButtons)
            {
                button.SetCheckedButton(false);
            }

            // Decide if single or list button.
            string selectedScenarioName = null;
            
            var standardView = sender as ToggleButton;
            if (standardView != null)
            {
                standardView.Checked = true;
                selectedScenarioName = standardView.Tag.ToString();
            }

            var customView = sender as CustomScenarioButtonFragment;
            if (customView != null)
            {
                customView.SetCheckedButton(true);
                selectedScenarioName = customView.Tag;
            }


            // A sender of any other type leaves the name null and fails this check.
            Check.That<Assertion>().WithId("150309110704").IsNotNullOrEmpty(selectedScenarioName, true);
            
            var intent = new Intent();
            intent.PutExtra(IntentKeys.ResultScenario, selectedScenarioName);
            // Example: tapping the button tagged __Preset2__ returns Ok with ResultScenario set to
            // __Preset2__ and closes the picker.
            SetResult(Result.Ok, intent);
            Finish();
        }

        #endregion

        #region Fields
        /// <summary>
        /// Preset toggles, filled in OnCreate and all unchecked on every selection.
        /// </summary>
        private readonly List<ToggleButton> m_standardScenarioButtons = new List<ToggleButton>(4);
        private readonly List<CustomScenarioButtonFragment> m_customScenarioButtons = new List<CustomScenarioButtonFragment>();

        private readonly Injectable<IDatabase> m_database = new Injectable<IDatabase>();
        private readonly Injectable<IWheCalculatorFactory> m_wheCalculatorFactory = new Injectable<IWheCalculatorFactory>();
        #endregion
    }
}
