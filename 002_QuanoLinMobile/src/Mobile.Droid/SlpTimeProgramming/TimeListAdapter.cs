/*
 * Turns a range of times into rows for an Android list, one row per tick step, and draws each row
 * with an optional highlight on the selected time. The constructor fills the item list once.
 * Count, the indexer and GetIndexOf read that list, and GetView renders one row from it. Context
 * must be assigned before the list asks for views, because GetView inflates new rows through that
 * dialog's layout inflater.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Presentation.Styles;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
    /// <summary>
    /// Adapts a Range of TimeSpans to be used in day time input controls
    /// (TimeListDialog).
    /// </summary>
    public class TimeListAdapter: BaseAdapter<TimeSpan>
    {
        #region · Fields ·
        /// <summary>
        /// Dialog whose layout inflater creates new rows; null until the Context property is set.
        /// </summary>
        private Dialog m_context;
        private readonly TimeSpan m_selectedTime;
        private readonly bool m_highlightSelected;
        private readonly IStyleSheet m_styleSheet;
        /// <summary>
        /// Times in ascending order; the capacity is only a starting size, since a full day at 15
        /// minutes gives 97 items (00:00 through 24:00).
        /// </summary>
        private readonly List<TimeSpan> m_items = new List<TimeSpan>(96);
        #endregion

        #region · Construction ·
        public TimeListAdapter(Range<TimeSpan> range, TimeSpan selectedTime, bool highlightSelected, TimeSpan tick)
        {
            // A positive tick makes the filling loop below advance and end; the selected time must
            // lie inside the range.
            Check.That<PreCondition>().WithId(id: "710201000422").IsNotNull(range)
                 .WithId(id: "710201000423").IsTrue(range.Contains(selectedTime))
                 .WithId(id: "161115124136").IsTrue(tick > TimeSpan.Zero);

            m_selectedTime = selectedTime;
            m_highlightSelected = highlightSelected;
            m_styleSheet = StyleSheet.Current;

            // Both bounds are inclusive: 08:00 to 09:00 with a 15 minute tick gives 08:00, 08:15,
            // 08:30, 08:45 and 09:00. If the span is not a multiple of the tick, the last item is
            // the last step not beyond the upper bound.
            for (var time = range.LowerBound; time <= range.UpperBound; time = time.Add(tick))
            {
                m_items.Add(time);
            }
        }
        #endregion

        #region · Properties ·

        /// <exception cref="PreCondition">Precondition failed.
        /// Raised when <paramref name="value"/> is null.
        /// Id = 710201000424</exception>
        public Dialog Context
        {
            get => m_context;

            set
            {
                Check.That<PreCondition>().WithId(id: "710201000424").IsNotNull(value);
                m_context = value;
            }
        }

        public TimeSpan SelectedTime => m_selectedTime;
        #endregion

        #region GetIndexOf
        public int GetIndexOf(TimeSpan time)
        {
            // Returns -1 when the time is not one of the generated steps.
            return m_items.IndexOf(time);
        }
        #endregion

        #region · BaseAdapter<T> implementation ·
        public override long GetItemId(int position) => position;

        public override TimeSpan this[int position] => m_items[position];

        public override int Count => m_items.Count;
        #endregion

        #region · Adapter Overrides ·

        /// <exception cref="Assertion">Assertion failed.
        /// Raised when m_context is null.
        /// Id = 710201000425</exception>
        [Implements(interfaceMethodName: "Android.Views.View GetView(int, Android.Views.View, Android.Views.ViewGroup)")]
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Check.That<Assertion>().WithId(id: "710201000425").IsNotNull(m_context);
            const int TIME_COL_ID = Resource.Id.time;
            // A recycled row is reused as it is; only when none is given is a new row inflated
            // through the dialog.
            var rowView = convertView ?? m_context.LayoutInflater.Inflate(resource: Resource.Layout.time_list_item, root: null);
            var timeTextView = rowView.FindViewById<TextView>(TIME_COL_ID);

            // Text color and background are set on every call because a recycled row may still
            // carry the look of the row it showed before.
            var timeTextColor = Application.Context.Resources.GetColor(Resource.Color.font);
            timeTextView.SetTextColor(timeTextColor);

            //--------------------------------------------------------------
            // Highlight the selected time
            //--------------------------------------------------------------
            if (m_items[position] == m_selectedTime && m_highlightSelected)
            {
                rowView.SetBackgroundColor(ColorHelper.FromHexString(m_styleSheet.SelectedListItemBkColor));
            }
            else
            {
                rowView.SetBackgroundColor(ColorHelper.FromHexString(m_styleSheet.UnselectedListItemBkColor));
            }
            //--------------------------------------------------------------
            // Set time text
            //--------------------------------------------------------------
            CultureInfo culture = SystemCulture.Current;
            timeTextView.Text = m_items[position].ToShortTimeString(culture);

            //--------------------------------------------------------------
            // The end of the day is shown as 24:00
            //--------------------------------------------------------------
            if (position != 0)
            {
                // Only a value of exactly 24 hours is rewritten, and only when the short pattern
                // contains HH and mm; for HH:mm the text becomes 24:00, while h:mm tt keeps the
                // normal text. The first row is never rewritten.
                if (m_items[position].TotalHours.Equals(24) && culture.DateTimeFormat.ShortTimePattern.Contains(value: "HH") && culture.DateTimeFormat.ShortTimePattern.Contains(value: "mm"))
                {
                    timeTextView.Text = culture.DateTimeFormat.ShortTimePattern.Replace("HH", newValue: "24").Replace("mm", newValue: "00");
                }
            }

            FontManager.Current.SetTypeface(timeTextView);

            return rowView;
        }
        #endregion
    }
}
