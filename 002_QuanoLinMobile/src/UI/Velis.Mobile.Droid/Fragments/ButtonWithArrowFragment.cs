/*
 * Shows one button captioned from the fragment's arguments, and hands the stored identifier to the
 * host activity when it is tapped. Create it through NewInstance, because Text and Identifier read
 * the arguments Bundle set there.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

using QuanoLin.Mobile.Infrastructure;

namespace QuanoLin.Mobile
{
    public class ButtonWithArrowFragment : FragmentBase
    {
        /// <summary>
        /// Both strings go into the Bundle under the keys that Text and Identifier read back.
        /// </summary>
        public static ButtonWithArrowFragment NewInstance(string text, string identifier)
        {
            var fragment = new ButtonWithArrowFragment();
            var args = new Bundle();

            args.PutString("text", text);
            args.PutString("identifier", identifier);

            fragment.Arguments = args;

            return fragment;
        }

        private View m_viewMain;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // With attachToRoot false, the inflated root is returned unattached so the fragment
            // can return it.
            m_viewMain = inflater.Inflate(Resource.Layout.ButtonWithArrowFragment, container, false);
            m_viewMain.Visibility = ViewStates.Visible;

            var button = m_viewMain.FindViewById<Button>(Resource.Id.TpResetCounterButton);
            button.Click += _Handle_Button_Click;
            button.Text = Text;

            return m_viewMain;
        }

        private void _Handle_Button_Click(object sender, System.EventArgs e)
        {
            // A click does nothing when the host activity doesn't implement the handler interface.
            if (Activity is IButtonWithArrowClickHandler handler)
                handler.OnContentClick(Identifier);
        }
        
        public string Text => Arguments.GetString("text");

        public string Identifier => Arguments.GetString("identifier");
    }
}
