/*
 * Places shower buttons on seven per-day layouts of a weekly schedule view. RenderWeek resets the
 * success flag, sets each day's add button and then draws every day, while RenderDay redraws a
 * single day. Within a day, two showers less than 90 minutes apart are shown as one combined
 * indicator; otherwise each shower gets its own button, placed vertically by its time of day.
 * Drawing needs measured layouts: if a day's showers area still has zero height, drawing stops
 * with that day's buttons hidden, and RenderedSuccessfully becomes false until the next
 * RenderWeek.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Android.Content.Res;
using Android.Views;
using Android.Widget;
using QuanoLin.Common.TimeProg;
using UtilsLite.Diagnostics;


using Object = Java.Lang.Object;

namespace QuanoLin.Mobile.TimeProgramming
{
    public class WeeklyPlanRenderer : IWeeklyPlanRenderer
    {
        /// <summary>
        /// Two showers whose times differ by less than this many minutes share the combined
        /// indicator: 07:00 and 08:00 (60 minutes apart) combine, while 07:00 and 09:00 (120
        /// minutes apart) do not.
        /// </summary>
        private const int k_distanceMinutesDoubleShowersIndicator = 90;

        private readonly Android.Content.Res.Resources m_resources;
        
        /// <summary>
        /// This initializer is replaced by the caller's map in the constructor.
        /// </summary>
        private readonly IDictionary<DayOfWeek, RelativeLayout> m_layoutMap = new Dictionary<DayOfWeek, RelativeLayout>(7);

        /// <summary>
        /// Only RenderWeek sets this to true; any draw that meets an unmeasured layout sets it to
        /// false.
        /// </summary>
        public bool RenderedSuccessfully{ get; private set;}

        public WeeklyPlanRenderer(Android.Content.Res.Resources resources, IDictionary<DayOfWeek, RelativeLayout> layoutMap)
        {
            // Requires all seven days to be mapped to non-null layouts, because every day is later
            // looked up by key.
            Check.That<PreCondition>().WithId("150306123033").IsNotNull(resources)
                 .WithId("150306124344").IsNotNull(layoutMap)
                 .WithId("150306124400").IsTrue(layoutMap.Count == 7)
                 .WithId("150306124400").IsTrue(layoutMap.Values.All(x => x != null));

            m_resources = resources;
            m_layoutMap = layoutMap;
        }

        #region Draw Methods

        /// <summary>
        /// Maps a shower quantity from 0 to 5 to its drawable; any other value falls back to the
        /// one-shower drawable.
        /// </summary>
        private static int _GetResourceByShower(int numShower)
        {
            switch (numShower)
            {
                case 0:
                    return Resource.Drawable.shower_0;
                case 1:
                    return Resource.Drawable.shower_1;
                case 2:
                    return Resource.Drawable.shower_2;
                case 3:
                    return Resource.Drawable.shower_3;
                case 4:
                    return Resource.Drawable.shower_4;
                case 5:
                    return Resource.Drawable.shower_5;
            }

            return Resource.Drawable.shower_1;
        }

        /// <summary>
        /// Compares the first and last entries as given, without sorting; with two entries,
        /// Math.Abs makes their order irrelevant.
        /// </summary>
        private static bool _NeedDoubleShowersButton(IEnumerable<ScheduledShowers> showersList)
        {
            if (showersList.Count() < 2)
            {
                return false;
            }

            double minutesDistance = Math.Abs((showersList.First().TimeOfDay - showersList.Last().TimeOfDay).TotalMinutes);
            return minutesDistance < k_distanceMinutesDoubleShowersIndicator;
        }

        private void _RefreshShowersButtons(DayOfWeek dayOfWeek, IEnumerable<ScheduledShowers> showersList)
        {
            if (_NeedDoubleShowersButton(showersList))
            {
                _ShowDoubleShowersButton(dayOfWeek, showersList);
            }
            else
            {
                _ShowSingleShowersButtons(dayOfWeek, showersList);
            }
        }
        
        private void _ShowDoubleShowersButton(DayOfWeek dayOfWeek, IEnumerable<ScheduledShowers> showersList)
        {
            int scrollPixels = m_resources.GetDimensionPixelSize(Resource.Dimension.label_dayofweek_height);
            RelativeLayout relativeLayout = m_layoutMap[dayOfWeek];

            // Hide default buttons.
            relativeLayout.FindViewById<Button>(Resource.Id.Shower1Button).Visibility = ViewStates.Invisible;
            relativeLayout.FindViewById<Button>(Resource.Id.Shower2Button).Visibility = ViewStates.Invisible;
            // All three views are hidden first, so a day drawn earlier in the other mode shows
            // nothing stale.
            relativeLayout.FindViewById(Resource.Id.Shower12Indicators).Visibility = ViewStates.Invisible;

            // Get pixel height from background image.
            int pixelMeasure = relativeLayout.FindViewById(Resource.Id.ScheduledShowersLayout).Height;
            
            // A zero height means the layout has not been measured yet; the day stays hidden and
            // the renderer reports failure.
            if (pixelMeasure == 0)
            {
                RenderedSuccessfully = false;
                return;
            }

            // Each slot is one 26th of the area's height, and the position is one slot of offset,
            // plus one slot per hour, plus the day-label height. For example, height 520, earliest
            // shower 07:40 and label 30 give 20 + 140 + 30 = 190; minutes are ignored here.
            var heightShowerPixel = pixelMeasure/(float) 26;

            ScheduledShowers firstItem = showersList.OrderBy(x => x.TimeOfDay).First();

            var initialPosition = heightShowerPixel + (heightShowerPixel * firstItem.TimeOfDay.Hours) + scrollPixels;

            relativeLayout.FindViewById(Resource.Id.Shower12Indicators).Visibility = ViewStates.Visible;
            relativeLayout.FindViewById(Resource.Id.Shower12Indicators).SetY(initialPosition);

            IOrderedEnumerable<ScheduledShowers> showersSorted = showersList.OrderBy(x => x.TimeOfDay);

            // The two images show the quantities of the earlier and the later shower.
            int first = _GetResourceByShower(showersSorted.First().Quantity);
            int second = _GetResourceByShower(showersSorted.Last().Quantity);

            var layout = relativeLayout.FindViewById(Resource.Id.Shower12Indicators);
            layout.FindViewById<ImageView>(Resource.Id.ButtonShower1).SetBackgroundDrawable(m_resources.GetDrawable(first));
            layout.FindViewById<ImageView>(Resource.Id.ButtonShower2).SetBackgroundDrawable(m_resources.GetDrawable(second));

        }
        
        private void _ShowSingleShowersButtons(DayOfWeek dayOfWeek, IEnumerable<ScheduledShowers> showersList)
        {
            RelativeLayout relativeLayout = m_layoutMap[dayOfWeek];

            // Hide default buttons.
            relativeLayout.FindViewById<Button>(Resource.Id.Shower1Button).Visibility = ViewStates.Invisible;
            relativeLayout.FindViewById<Button>(Resource.Id.Shower2Button).Visibility = ViewStates.Invisible;
            relativeLayout.FindViewById(Resource.Id.Shower12Indicators).Visibility = ViewStates.Invisible;


            int pixelMeasure = relativeLayout.FindViewById(Resource.Id.ScheduledShowersLayout).Height;

            if (pixelMeasure == 0)
            {
                RenderedSuccessfully = false;
                return;
            }

            var scrollPixels = m_resources.GetDimensionPixelSize(Resource.Dimension.label_dayofweek_height);

            // buttonHeight is one hour slot, and smallMeasure, a quarter of it, is scaled by
            // minutes/15. For example, height 520, shower 07:30 and label 30 give 20 + 20*7 +
            // 5*30/15 = 170, plus 30 = 200.
            float buttonHeight = pixelMeasure/ (float) 26.0;
            float smallMeasure = pixelMeasure/ (float) (26.0 * 4);
                        
            int count = 1;
            // Showers are placed in list order: the first goes to Shower1Button and the second to
            // Shower2Button.
            foreach (var showers in showersList)
            {
                float pixelPosition = buttonHeight;
                pixelPosition += (buttonHeight *showers.TimeOfDay.Hours);
               
                pixelPosition += smallMeasure * showers.TimeOfDay.Minutes / 15;
                pixelPosition += scrollPixels;

                int buttonId = -1;

                switch (count)
                {
                    case 1:
                        buttonId = Resource.Id.Shower1Button;
                        break;

                    case 2:
                        buttonId = Resource.Id.Shower2Button;
                        break;
                }

                int bgIdResource = _GetResourceByShower(showers.Quantity);

                var button = relativeLayout.FindViewById<Button>(buttonId);

                // The tag holds the shower's minutes since midnight, so 07:30 gives 450.
                button.Tag = (int)showers.TimeOfDay.TotalMinutes;
                button.Visibility = ViewStates.Visible;
                button.SetY(pixelPosition);
                button.SetBackgroundDrawable(m_resources.GetDrawable(bgIdResource));

                count++;
            }
        }

        /// <summary>
        /// The add button is shown only while the day has fewer than two showers, matching the two
        /// shower buttons each day has.
        /// </summary>
        private static void _ShowOrHideAddButton(View container, IEnumerable<ScheduledShowers> showersList)
        {
            var button = container.FindViewById<Button>(Resource.Id.AddButton);
            bool canAddMoreShowers = showersList.Count() < 2;
            button.Visibility = canAddMoreShowers ? ViewStates.Visible : ViewStates.Invisible;
        }
        #endregion

        /// <summary>
        /// Redraws one day without resetting RenderedSuccessfully, so a failure reported earlier
        /// stays reported.
        /// </summary>
        public void RenderDay(DayOfWeek dayOfWeek, IEnumerable<ScheduledShowers> showersList)
        {
            Check.That<PreCondition>().WithId("150306160608").IsNotNull(showersList);
            _RefreshShowersButtons(dayOfWeek, showersList);
            _ShowOrHideAddButton(m_layoutMap[dayOfWeek], showersList);
        }

        /// <summary>
        /// Iterates the seven mapped layouts and reads each day's showers from the plan by day.
        /// </summary>
        public void ShowOrHideAddButtons(WeeklyPlan weeklyPlan)
        {
            Check.That<PreCondition>().WithId("150306130110").IsNotNull(weeklyPlan);

            foreach (KeyValuePair<DayOfWeek, RelativeLayout> keyValuePair in m_layoutMap)
            {
                var relativeLayout = keyValuePair.Value;
                var dayOfWeek = keyValuePair.Key;
                _ShowOrHideAddButton(relativeLayout, weeklyPlan[dayOfWeek]);
            }
        }

        /// <summary>
        /// The flag is set to true before drawing, so any day drawn against an unmeasured layout
        /// leaves it false afterwards; add buttons are set before the showers are placed.
        /// </summary>
        public void RenderWeek(WeeklyPlan weeklyPlan)
        {
            Check.That<PreCondition>().WithId("150306160555").IsNotNull(weeklyPlan);

            RenderedSuccessfully = true;

            ShowOrHideAddButtons(weeklyPlan);

            foreach (var kvp in weeklyPlan)
            {
                _RefreshShowersButtons(kvp.Key, kvp.Value);
            }
        }
    }
}
