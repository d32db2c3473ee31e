/*
 * Shows one scenario as a toggle button with a delete icon, both tagged with the scenario id, and
 * passes their clicks on to the ScenarioButtonClick and DeleteButtonClick handlers the owner sets.
 * The checked state is kept in a field, so SetCheckedButton may be called before or after
 * OnCreateView, and the view applies that state when it is inflated.
 */
using System;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Resources;

namespace QuanoLin.Mobile
{
    public class CustomScenarioButtonFragment : FragmentBase
    {
        private readonly string m_text;
        private readonly string m_id;
        Android.Views.View m_viewMain;
        public EventHandler ScenarioButtonClick;
        public EventHandler DeleteButtonClick;
        bool m_checked;

        public CustomScenarioButtonFragment(string text, string id)
        {
            m_text = text;
            m_id = id;
            m_checked = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            m_viewMain = inflater.Inflate(Resource.Layout.CustomScenarioButton, container, false);

            var toggle = m_viewMain.FindViewById<ToggleButton>(Resource.Id.toggleButtonScenarioFragment);
            // The toggle is the sender handed to ScenarioButtonClick, so its Tag lets the handler
            // tell which scenario was clicked.
            toggle.Tag = m_id;

            toggle.Click += _Handle_ScenarioButton_Click;

            toggle.Checked = m_checked;
            // Giving the on and off states the same text keeps the label fixed when the button
            // toggles.
            toggle.TextOn = m_text;
            toggle.TextOff = m_text;
            toggle.Text = m_text;
            // Converts 30 density-independent pixels to physical pixels: a density of 1.5 gives 45
            // and 2.0 gives 60, and the cast truncates any fraction.
            int height = (int)(30 * Resources.DisplayMetrics.Density);
            toggle.SetHeight(height);

            var deleteButton = m_viewMain.FindViewById<ImageView>(Resource.Id.imageViewDeleteScenario);
            deleteButton.Click += _Handle_DeleteButton_Click;
            deleteButton.Tag = m_id;
            return m_viewMain;
        }

        public void SetCheckedButton(bool flag)
        {
            m_checked = flag;
            // Before the view exists the value is only stored, and OnCreateView applies it later.
            if (m_viewMain == null)
                return;
            m_viewMain.FindViewById<ToggleButton>(Resource.Id.toggleButtonScenarioFragment).Checked = m_checked;
        }

        void _Handle_DeleteButton_Click(object sender, EventArgs e)
        {
            if (DeleteButtonClick != null)
                DeleteButtonClick(sender, e);
        }

        void _Handle_ScenarioButton_Click(object sender, EventArgs e)
        {
            if (ScenarioButtonClick != null)
                ScenarioButtonClick(sender, e);
        }

        public void Hide()
        {
            m_viewMain.Visibility = ViewStates.Gone;
        }
    }
}
