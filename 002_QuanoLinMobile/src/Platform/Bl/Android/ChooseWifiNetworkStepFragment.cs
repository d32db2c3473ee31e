/*
 * Shows a Wi-Fi wizard step that lists networks as child ButtonSsidFragment buttons, alongside a
 * "not in list" button, a hidden-network link and a progress bar, all bound to the step model.
 * Changes to the model's network list post message 1 through m_pauseHandler, which OnResume
 * resumes and OnPause pauses. That message runs _RefreshSsidButtons, which removes the old buttons
 * in one transaction and adds new ones in a later one. Button and SSID clicks are forwarded to
 * model commands. Model must be set before OnCreateView runs.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using static BrineNex.Mobile.WiFiConfiguration.Wizards.ChooseWiFiNetworkStep;

using QuanoLin.Mobile.Infrastructure;

using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns.Mvvm;

using Android.Support.V4.App;
using Android.Text;
using Android.Text.Method;

using Color = Android.Graphics.Color;

using System.Linq;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    public class ChooseWifiNetworkStepFragment : WizStepFragmentBase, 
        IWizStepFragment<StepModel>,
        IUIBindingListHolder,
        ISsidClickHandler
    {
        Button m_notInListButton;
        View m_rootView;
        /// <summary>
        /// Time of the last fragment commit; MinValue lets the first refresh proceed at once.
        /// </summary>
        DateTime m_fragmentTxCommittedOn = DateTime.MinValue;

        public StepModel Model { get; set; }

        public IUIBindingList UIBindingList
        {
            get
            {
                return m_bindingList;
            }
        }

        UIBindingList<StepModel> m_bindingList;
        TextView m_txtHiddenNetwork;
        PauseHandlerDelegate m_pauseHandler;

        public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_rootView = inflater.Inflate(Resource.Layout.ChooseWifiNetwork_Step, container, false);

            m_pauseHandler =  new PauseHandlerDelegate( _ProcessMessage);

            m_notInListButton = m_rootView.FindViewById<Button>( Resource.Id.notInListButton);
            m_txtHiddenNetwork = m_rootView.FindViewById<TextView>( Resource.Id.txtHiddenNetwork);
            
            LinearLayout progressBarLayout = m_rootView.FindViewById<LinearLayout>( Resource.Id.progressBarLayout);

            // The formatted string is rendered as HTML, and LinkMovementMethod makes its links
            // clickable.
            string formattedStr = Resources.GetString( Resource.String.configHiddenNetwork_formattedStr).FormatMe( MyLink.WiFiCfg.ConfigHiddenNetwork);

            m_txtHiddenNetwork.TextFormatted = Html.FromHtml( formattedStr);
            m_txtHiddenNetwork.MovementMethod = LinkMovementMethod.Instance;

            m_notInListButton.Visibility = ViewStates.Visible;
            m_notInListButton.Click += _Handle_NotInList_Click;

            // Dereferences Model, so it throws if the step was shown before Model was assigned.
            m_bindingList = Model.BindingList( this);

            m_bindingList.Binding( x => x.State)                                              
                         .ToUIElement( state =>
                         {
                             // Progress hides the "not in list" button and shows the progress bar;
                             // any other state does the reverse.
                             progressBarLayout.VisibleOrGone( state == StepModel.eState.Progress);
                             m_notInListButton.VisibleOrGone( state != StepModel.eState.Progress);
                         })
                         .Add();

            m_bindingList.Binding( x => x.NetworkList)                                              
                         .ToUIElement( list =>
                         {
                             // The list value itself is ignored; the message only schedules a
                             // rebuild from Model.NetworkList.Value.
                             var message = m_pauseHandler.ObtainMessage( 1);
                             m_pauseHandler.SendMessage( message);
                         })
                         .Add();

            m_bindingList.Binding( x => x.ConfigureHiddenNetwork)                                              
                         .ToUIElement( enabled => m_txtHiddenNetwork.Visible( enabled))
                         .Add();


            return m_rootView;
        }

        public override void OnResume()
        {
            base.OnResume();   

            m_pauseHandler.Resume();
        }

        public override void OnPause()
        {
            base.OnPause();
            m_pauseHandler.Pause();
        }

        private void _ProcessMessage( Message obj)
        {
            // A queued message can arrive after the fragment lost its activity, and the rebuild
            // needs Activity's fragment manager.
            if ( Activity == null)
            {
                return;
            }

            _RefreshSsidButtons();
        }

        void _RefreshSsidButtons()
        {
            var kvList = Model.NetworkList.Value;

            if ( kvList == null)
            {
                return;
            }

            var now = DateTime.Now;

            // Keeps fragment commits at least 50 ms apart: after a commit at time t, a refresh at
            // t+20 ms is re-posted and retried at about t+70 ms.
            if ( ( now - m_fragmentTxCommittedOn) < TimeSpan.FromMilliseconds(50))
            {
                var message = m_pauseHandler.ObtainMessage( 1);
                m_pauseHandler.SendMessageDelayed( message, 50);

                return;
            }

            FragmentTransaction ft1 = Activity.SupportFragmentManager.BeginTransaction();

            bool fragmentsDetached = false;
            // Fragments may be null, so it falls back to an empty sequence. ToList snapshots the
            // matches before the transaction changes them.
            foreach ( var frag in ( Activity.SupportFragmentManager.Fragments ?? Enumerable.Empty<Fragment>()).OfType<ButtonSsidFragment>().ToList())
            {

                if ( frag != null)
                {
                    ft1.Remove( frag);
                    fragmentsDetached = true;
                }
            }

            ft1.CommitAllowingStateLoss();

            // When anything was removed, adding waits for a later pass, so removal and addition go
            // in separate transactions at least 50 ms apart.
            if ( fragmentsDetached)
            {
                m_fragmentTxCommittedOn = DateTime.Now;

                var message = m_pauseHandler.ObtainMessage( 1);
                m_pauseHandler.SendMessageDelayed( message, 50);
                return;
            }

            FragmentTransaction ftAdd = Activity.SupportFragmentManager.BeginTransaction();

            // The list is iterated in reverse before adding to the shared container. Each button
            // is tagged with its key.
            foreach ( var kv in kvList.AsEnumerable().Reverse())
            {
                var frag = ButtonSsidFragment.NewInstance( kv.Key, kv.Value);

                ftAdd.Add( Resource.Id.fragment, frag, kv.Key);
            }

            ftAdd.CommitAllowingStateLoss();

            // Stamps the add commit so a list change arriving within 50 ms is deferred rather than
            // rebuilt on top of it.
            m_fragmentTxCommittedOn = DateTime.Now;
        }

        void _Handle_NotInList_Click( object sender, EventArgs e)
        {
            Model.NotInList.Execute();
        }

        void ISsidClickHandler.OnSsidClick( string ssid)
        {
            // The SSID comes from the clicked button and is passed unchanged to the model command.
            Model.ConfigureNetwork.Execute( ssid);
        }
    }
}
