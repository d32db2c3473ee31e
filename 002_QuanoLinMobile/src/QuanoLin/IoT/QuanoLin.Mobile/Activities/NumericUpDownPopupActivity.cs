/*
 * Shows a transparent popup that lets the user step an integer up or down and hands the result
 * back to the calling activity. The caller passes the title, step, bounds and starting value as
 * intent extras. The add and subtract buttons move the value by the step and clamp it to the
 * bounds. OK returns the value with Result.Ok, and Cancel returns Result.Canceled with no data.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using UtilsLite;

namespace QuanoLin.Mobile.Infrastructure
{
    [Activity(Theme = "@style/Theme.Transparent")]
    public class NumericUpDownPopupActivity : FragmentActivityBase
    {
        // ========================================================================
        // Inner Types
        // ========================================================================

        public class IntentKeys
        {
            public const string Title = "Title";
            public const string Step = "Step";
            public const string UpperBound = "UpperBound";
            public const string LowerBound = "LowerBound";
            public const string InputValue = "InputValue";
            /// <summary>
            /// The key text is "OutputValue" while the constant is spelled OutPutValue; callers
            /// should read the result through this constant.
            /// </summary>
            public const string OutPutValue = "OutputValue";
        }

        // ================================================================================
        // Overrides AbstractActivity
        // ================================================================================

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.NumericUpDownPopupLayout);
            FontManager.SetTypefaceRecursive(FindViewById<LinearLayout>(Resource.Id.rootLayout));
            FindViewById<TextView>(Resource.Id.title).Text = Intent.GetStringExtra(IntentKeys.Title);

            // If the caller leaves out an extra, the defaults are a step of 1, a range from 0 to
            // 30, and a starting value equal to the lower bound.
            m_step = Intent.GetIntExtra(IntentKeys.Step, 1);
            m_range = new Range<int>(Intent.GetIntExtra(IntentKeys.LowerBound, 0), Intent.GetIntExtra(IntentKeys.UpperBound, 30));

            // The starting value is not clamped, so a value outside the range is shown as given
            // until a button press moves it.
            m_value = Intent.GetIntExtra(IntentKeys.InputValue, m_range.LowerBound);

            FindViewById<Button>(Resource.Id.buttonOk).Click += new EventHandler(_Handle_BtnOk_Click);
            FindViewById<Button>(Resource.Id.buttonCancel).Click += new EventHandler(_Handle_BtnCancel_Click);

            _InitSettingValueBar(Resource.Id.control);
        }

        // ========================================================================
        // Methods
        // ========================================================================

        private void _InitSettingValueBar(int resource)
        {
            var ll = FindViewById<LinearLayout>(resource);

            ll.FindViewById<TextView>(Resource.Id.value).Text = m_value.ToString();
            ll.FindViewById<Button>(Resource.Id.btn_add).Click += new EventHandler(_Handle_add_value);
            ll.FindViewById<Button>(Resource.Id.btn_sub).Click += new EventHandler(_Handle_sub_value);
        }

        private void _Handle_BtnCancel_Click(object sender, EventArgs e)
        {
            SetResult(Result.Canceled);
            Finish();
        }

        private void _Handle_BtnOk_Click(object sender, EventArgs e)
        {
            var intent = new Intent();
            intent.PutExtra(IntentKeys.OutPutValue, m_value);

            SetResult(Result.Ok, intent);
            Finish();
        }

        private void _Handle_add_value(object sender, EventArgs e)
        {
            var buttonAdd = sender as Button;
            if(buttonAdd != null)
            {
                // Goes up two parents from the button to reach the layout that holds the value
                // text, so the buttons must sit exactly two layouts below it in the XML.
                var ll = (LinearLayout)((LinearLayout)buttonAdd.Parent).Parent;
                m_value += m_step;
                // Example with range 0 to 30 and step 5: a value of 28 becomes 33 and is clamped
                // to 30.
                if (m_value > m_range.UpperBound)
                {
                    m_value = m_range.UpperBound;
                }

                ll.FindViewById<TextView>(Resource.Id.value).Text = m_value.ToString();
            }
        }

        private void _Handle_sub_value(object sender, EventArgs e)
        {
            var buttonSub = sender as Button;
            if(buttonSub != null)
            {
                var ll = (LinearLayout)((LinearLayout)buttonSub.Parent).Parent;
                m_value -= m_step;
                // Example with range 0 to 30 and step 5: a value of 3 becomes -2 and is clamped to
                // 0.
                if (m_value < m_range.LowerBound)
                {
                    m_value = m_range.LowerBound;
                }

                ll.FindViewById<TextView>(Resource.Id.value).Text = m_value.ToString();
            }
        }
        
        // ========================================================================
        // Private fields
        // ========================================================================

        private int m_value;
        private int m_step;
        private Range<int> m_range;
    }
}
