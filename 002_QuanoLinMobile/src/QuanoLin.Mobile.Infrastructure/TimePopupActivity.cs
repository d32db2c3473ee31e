/*
 * Shows a popup where the user picks hours and minutes within bounds given in the starting intent,
 * then returns the choice as result extras. OnCreate copies the intent extras into a
 * TimePickerViewModel and coerces them. It then wires four step buttons that run view model
 * commands, redrawing the two digit fields after each one. OK puts HoursResult and MinutesResult
 * in the result, and Cancel returns Canceled with no data. The view model holds all the state; the
 * activity only reads it after each command.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using QuanoLin.Mobile.Presentation;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Popup that picks a time of day (hours and minutes) within a range, in steps of minutes; the result goes back to the caller
    /// </summary>
    [Activity(Theme = "@style/Theme.Transparent")]
    public class TimePopupActivity : FragmentActivityBase
    {
        // ========================================================================
        // Inner Types
        // ========================================================================

        public class IntentKeys
        {
            /// <summary>
            /// The first eight keys are inputs read in OnCreate; the last two are outputs set when
            /// OK is pressed.
            /// </summary>
            public const string Title = "Title";
            public const string LowerBoundHours = "LowerBoundHours";
            public const string LowerBoundMinutes = "LowerBoundMinutes";
            public const string UpperBoundHours = "UpperBoundHours";
            public const string UpperBoundMinutes = "UpperBoundMinutes";
            public const string Hours = "Hours";
            public const string Minutes = "Minutes";
            public const string MinuteStep = "MinuteStep";
            public const string HoursResult = "HoursResult";
            public const string MinutesResult = "MinutesResult";
        }

        // ================================================================================
        // Overrides AbstractActivity
        // ================================================================================

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TimePopupLayout);
            // Applies the app font from the root layout down, before any text is filled in.
            FontManager.SetTypefaceRecursive(FindViewById<LinearLayout>(Resource.Id.rootLayout));
            FindViewById<TextView>(Resource.Id.title).Text = Intent.GetStringExtra(IntentKeys.Title);

            // Missing bound extras default to 0, so an omitted upper bound gives a maximum of
            // 00:00. Seconds are always zero, e.g. lower bound 6 and 30 becomes 06:30:00.
            m_viewModel.MinValue = new TimeSpan(Intent.GetIntExtra(IntentKeys.LowerBoundHours, 0), Intent.GetIntExtra(IntentKeys.LowerBoundMinutes, 0), 0);
            m_viewModel.MaxValue = new TimeSpan(Intent.GetIntExtra(IntentKeys.UpperBoundHours, 0), Intent.GetIntExtra(IntentKeys.UpperBoundMinutes, 0), 0);
            // Without a step extra, minutes move one at a time.
            m_viewModel.MinuteStep = Intent.GetIntExtra(IntentKeys.MinuteStep, 1);
            m_viewModel.Hours.Value = Intent.GetIntExtra(IntentKeys.Hours, 0);
            m_viewModel.Minutes.Value = Intent.GetIntExtra(IntentKeys.Minutes, 0);
            // Called only after the bounds, step and start time are all set, so it works on the
            // final inputs.
            m_viewModel.CoerceValues();

            // Each button goes through _Execute, because the digit fields are not bound to the
            // view model and must be redrawn by hand.
            FindViewById<Button>(Resource.Id.btnHoursAdd).Click += (sender, e) => _Execute(m_viewModel.IncrementHours);
            FindViewById<Button>(Resource.Id.btnHoursSub).Click += (sender, e) => _Execute(m_viewModel.DecrementHours);
            FindViewById<Button>(Resource.Id.btnMinutesAdd).Click += (sender, e) => _Execute(m_viewModel.IncrementMinutes);
            FindViewById<Button>(Resource.Id.btnMinutesSub).Click += (sender, e) => _Execute(m_viewModel.DecrementMinutes);
            FindViewById<Button>(Resource.Id.buttonOk).Click += _Handle_BtnOk_Click;
            FindViewById<Button>(Resource.Id.buttonCancel).Click += _Handle_BtnCancel_Click;

            // Shows the coerced start time before any button is pressed.
            _ShowTime();
        }

        // ========================================================================
        // Methods
        // ========================================================================

        private void _Execute(UtilsLite.Patterns.Mvvm.IMvvmCommand command)
        {
            command.Execute();
            // Without this redraw the fields would keep the numbers from before the command.
            _ShowTime();
        }

        private void _ShowTime()
        {
            // The "00" format pads to two digits: 7 shows as "07", 45 as "45".
            FindViewById<TextView>(Resource.Id.hoursValue).Text = m_viewModel.Hours.Value.ToString("00");
            FindViewById<TextView>(Resource.Id.minutesValue).Text = m_viewModel.Minutes.Value.ToString("00");
        }

        private void _Handle_BtnCancel_Click(object sender, EventArgs e)
        {
            // No intent is set, so the caller gets no result extras on cancel.
            SetResult(Result.Canceled);
            Finish();
        }

        private void _Handle_BtnOk_Click(object sender, EventArgs e)
        {
            var intent = new Intent();
            // Values are taken from the view model at the moment OK is pressed.
            intent.PutExtra(IntentKeys.HoursResult, m_viewModel.Hours.Value);
            intent.PutExtra(IntentKeys.MinutesResult, m_viewModel.Minutes.Value);

            SetResult(Result.Ok, intent);
            Finish();
        }

        // ========================================================================
        // Private fields
        // ========================================================================

        private readonly TimePickerViewModel m_viewModel = new TimePickerViewModel();
    }
}
