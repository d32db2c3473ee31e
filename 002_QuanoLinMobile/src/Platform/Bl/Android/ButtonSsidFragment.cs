/*
 * Shows one button whose label is a display name, and on a tap hands the separate underlying
 * network name to the hosting activity. NewInstance puts both strings in the fragment's argument
 * bundle, and the Ssid and ShownSsid properties read them back from it, so the fragment must be
 * given those arguments before its view is created.
 */
using System;

using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Views;

using static BrineNex.Mobile.WiFiConfiguration.Wizards.ChooseWiFiNetworkStep;

using QuanoLin.Mobile.Infrastructure;

using Java.Util;

using UtilsLite.Extensions;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    public class ButtonSsidFragment : FragmentBase
    {
        View m_viewMain;

        /// <summary>
        /// Storing the values in Arguments rather than in fields lets them survive when the system
        /// recreates the fragment.
        /// </summary>
        public static ButtonSsidFragment NewInstance( string ssid, string shownSsid)
        {
            var frag1 = new ButtonSsidFragment();
            Bundle args = new Bundle();

            args.PutString( "ssid", ssid);
            args.PutString( "shownSsid", shownSsid);
            frag1.Arguments = args;

            return frag1;
        }

        public string Ssid
        {
            get
            {
                return Arguments.GetString( "ssid");
            }
        }

        public string ShownSsid
        {
            get
            {
                return Arguments.GetString( "shownSsid");
            }
        }

        public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false leaves attaching the returned view to the fragment manager.
            m_viewMain = inflater.Inflate(Resource.Layout.ButtonSsid, container, false);
            m_viewMain.Visibility = ViewStates.Visible;

            Button button = m_viewMain.FindViewById<Button>( Resource.Id.btnPlaceholder);
            
            button.Click += _Handle_Button_Click;
            button.Text = ShownSsid;

            return m_viewMain;
        }

        private void _Handle_Button_Click( object sender, EventArgs e)
        {
            // The tap is ignored when the fragment is detached (Activity is null) or when the
            // activity does not implement the handler.
            if ( Activity is ISsidClickHandler clickHandler)
            {
                clickHandler.OnSsidClick( Ssid);
            }
        }
    }
}
