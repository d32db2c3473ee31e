/*
 * Feeds a scrolling list of consecutive days for picking a holiday end date, starting at the local
 * date of the current gateway's plant. The constructor preloads enough days to reach the given
 * holiday end plus two more, and at least ten. OnScroll appends ten more days whenever the last
 * row becomes visible, until the optional cap from WithMaxItemCount is reached. GetView draws each
 * date with its month capitalized and highlights the row equal to the holiday end.
 */
using System;
using System.Linq;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Runtime;
using UtilsLite;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using System.Collections.Generic;
using Android.App;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Core;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using QuanoLin.Mobile.Presentation.Styles;

namespace QuanoLin.Mobile.Infrastructure
{
    public class HolidayAdapter : BaseAdapter<DateTime>, AbsListView.IOnScrollListener
    {
        /// <summary>
        /// Sets both the minimum initial item count and the size of each scroll-triggered batch.
        /// </summary>
        private const int k_numberOfElementsToAdd = 10;

        private readonly List<DateTime> m_items;
        private readonly Activity m_context;
        private bool m_addElementsIsloading;
        private readonly IStyleSheet m_styleSheet;
        private readonly Injectable<IDatabase> m_database = new Injectable<IDatabase>();
        private readonly Injectable<ReadOnlyAppState> m_appState = new Injectable<ReadOnlyAppState>();
        private readonly DateTime? m_holidayUntil;
        private int? m_maxItemCount;

        public HolidayAdapter(
            Activity context, 
            IClock clock, 
            DateTime? holidayUntil)
        {
            m_context = context;
            m_items = new List<DateTime>();
            // The current gateway id picks the plant whose local time defines today; the injected
            // database and app state must be ready before construction.
            var plant = m_database._.Plants.Get(m_appState._.CurrentGatewayId);
            // .Date drops the time of day, so items are whole dates and can be compared with the
            // holiday end by exact equality in GetView.
            DateTime now = plant.LocalTime(clock).Date;
            m_holidayUntil = holidayUntil;
            // The context must be a FragmentActivityBase; any other activity makes this cast
            // throw.
            m_styleSheet = ((FragmentActivityBase) context).StyleSheet;
            int maxNumberOfElements = k_numberOfElementsToAdd;
            if (holidayUntil.HasValue)
            {
                // A holiday end 20 days away gives max(23, 10) = 23 items at indexes 0 to 22, with
                // the end date at index 20 and two days after it. An end 3 days away, or one in
                // the past with negative Days, gives 10 items.
                maxNumberOfElements = Math.Max(m_holidayUntil.Value.Subtract(now).Days + 3, k_numberOfElementsToAdd);
            }
            for (int i = 0; i < maxNumberOfElements; i++)
            {
                m_items.Add(now.AddDays(i));
            }
        }

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            _AddElements(firstVisibleItem, visibleItemCount, totalItemCount);
        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row keeps its old state, so the text, colour and background below are set
            // for every row.
            View view = convertView 
                ?? m_context.LayoutInflater.Inflate(Resource.Layout.DatePickerPeriodsItemView, null);
            var field = view.FindViewById<TextView>(Resource.Id.DatePickerTxt);

            var currentCulture = SystemCulture.Current;
            // The lower-cased month name is replaced in the full text by its capitalized form, so
            // cultures that write month names in lower case show them capitalized.
            string month = m_items[position].ToString("MMMM", currentCulture).ToLower();
            field.Text = m_items[position]
                .ToString("d MMMM yyyy", currentCulture)
                .Replace(month, month.Capitalize());

            Color defaultColor = Application.Context.Resources.GetColor(Resource.Color.item_text_default_color);
            field.SetTextColor(defaultColor);

            // The other branch resets the background explicitly, because a recycled view may still
            // carry the selected colour.
            if (m_items[position] == m_holidayUntil.ValueOrDefault())
            {
                view.SetBackgroundColor(ColorHelper.FromHexString(m_styleSheet.SelectedListItemBkColor));
            }
            else
            {
                view.SetBackgroundColor(ColorHelper.FromHexString(m_styleSheet.UnselectedListItemBkColor));
            }

            FontManager.Current.SetTypeface(field);

            return view;
        }

        private void _AddElements(int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            // With rows 30 to 39 visible, lastItem is 40; if the list holds 40 items, the end has
            // been reached and up to ten days after the current last date are appended.
            int lastItem = firstVisibleItem + visibleItemCount;
            if ((lastItem == totalItemCount) && (!m_addElementsIsloading))
            {
                bool hasAdded = false;
                m_addElementsIsloading = true;
                var itemToContinue = m_items.Last();
                for (int i = 1; i <= k_numberOfElementsToAdd; i++)
                {
                    // A cap of 25 with 20 items adds only five days. A preloaded count already
                    // above the cap is never trimmed.
                    if ((m_maxItemCount.HasValue) && (m_items.Count >= m_maxItemCount))
                    {
                        break;
                    }
                    hasAdded = true;
                    m_items.Add(itemToContinue.AddDays(i));
                }
                m_addElementsIsloading = false;
                // The list is refreshed only when days were added, so no refresh happens once the
                // cap stops growth.
                if (hasAdded)
                {
                    NotifyDataSetChanged();
                }
            }
        }

        public override DateTime this[int position] => m_items[position];

        public override int Count => m_items.Count;

        public int GetIndexOf(DateTime dateTime)
        {
            if (m_items == null)
            {
                return -1;
            }
            return m_items.IndexOf(dateTime);
        }
        
        /// <summary>
        /// Zero removes the cap and a negative value fails the precondition. The method returns the
        /// adapter so the call can be chained after construction.
        /// </summary>
        public HolidayAdapter WithMaxItemCount(int value)
        {
            Check.That<PreCondition>()
                .WithId("161114132006").IsTrue(value >= 0);

            if (value == 0)
            {
                m_maxItemCount = null;
            }
            else
            {
                m_maxItemCount = value;
            }
            return this;
        }    
    }
}
