/*
 * Runs a copy mode for a weekly time program shown as seven day timebars with matching day labels.
 * A long click on a timebar makes that day the source, and later clicks on other timebars add or
 * remove them as targets. Targets preview the source's daily plan, and labels are recolored to
 * show each day's role. Initialize must be called once with all seven timebars before any of this
 * works, and WeeklyPlan swaps the plan being edited. Apply writes the source plan into every
 * target, then Reset redraws from the weekly plan, clears the selection and raises CopyEnded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Widget;
using BrineNex.Common.TimeProg;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.WidgetsLib.TimeProgramming;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
    public class CopyManager
    {
        public event EventHandler CopyStarted;

        public event EventHandler CopyEnded;

        /// <summary>
        /// Guards only the one-time setup in Initialize; the click handlers, Reset and Apply read
        /// and change state without taking it.
        /// </summary>
        private readonly object m_locker = new object();

        private readonly  IWeekProgPageFragment m_weekProgPageFragment;

        private IDictionary<DayOfWeek, TimebarFragment> m_timeBars;

        private bool m_initialized;

        /// <summary>
        /// Null means no copy is in progress; a long click sets it and Reset clears it.
        /// </summary>
        private DayOfWeek? m_source;

        /// <summary>
        /// Never holds the source day, because the click handler returns early for it.
        /// </summary>
        private readonly HashSet<DayOfWeek> m_targets = new HashSet<DayOfWeek>();

        private WeeklyPlan m_weeklyPlan = new WeeklyPlan();

        /// <summary>
        /// Filled in Initialize, so drawing a copy state before that fails on the missing key.
        /// </summary>
        private readonly Dictionary<DayOfWeek, TextView> m_labelMap = new Dictionary<DayOfWeek, TextView>(7); 

        public CopyManager(IWeekProgPageFragment weekProgPageFragment)
        {
            Check.That<PreCondition>().WithId("710201000357").IsNotNull(weekProgPageFragment);

            m_weekProgPageFragment = weekProgPageFragment;
        }

        /// <summary>
        /// Source and Target share the selected drawable, UnselectedTarget uses the disabled one,
        /// and None restores the plain label background.
        /// </summary>
        private void _DrawCopyState(DayOfWeek dayOfWeek, eCopyState copyState)
        {
            Check.That<PreCondition>().WithId("710201000358").IsTrue(EnumHelper<DayOfWeek>.Contains(dayOfWeek));
            Check.That<PreCondition>().WithId("710201000359").IsTrue(EnumHelper<eCopyState>.Contains(copyState));
            
            TextView label = m_labelMap[dayOfWeek];

            switch (copyState)
            {
                case eCopyState.Source:
                case eCopyState.Target:
                    label.SetBackgroundDrawable(m_weekProgPageFragment.Resources.GetDrawable((Resource.Drawable.background_label_dayofweek_selected)));
                    break;

                case eCopyState.UnselectedTarget:
                    label.SetBackgroundDrawable(m_weekProgPageFragment.Resources.GetDrawable((Resource.Drawable.background_label_dayofweek_disable)));
                    break;

                case eCopyState.None:
                    label.SetBackgroundDrawable(m_weekProgPageFragment.Resources.GetDrawable((Resource.Drawable.background_label_dayofweek)));
                    break;
            }
        }

        /// <summary>
        /// Replaces the plan and returns this for chaining; timebars are not redrawn until a click,
        /// Reset or Apply.
        /// </summary>
        public CopyManager WeeklyPlan(WeeklyPlan weeklyPlan)
        {
            Check.That<PreCondition>().WithId("710201000400").IsNotNull(weeklyPlan);
            m_weeklyPlan = weeklyPlan;

            return this;
        }

        public CopyManager Initialize(IDictionary<DayOfWeek, TimebarFragment> timeBars)
        {
            Check.That<PreCondition>().WithId("710201000401").IsNotNull(timeBars);
            // Exactly one non-null timebar per day of the week is required, since handlers and
            // Reset index the dictionary by every day.
            Check.That<PreCondition>().WithId("710201000402").IsTrue(timeBars.Count == 7);
            Check.That<PreCondition>().WithId("710201000403").IsTrue(timeBars.Values.All(x => x != null));

            lock (m_locker)
            {
                // A second call fails this check, because handlers and labels would otherwise be
                // added twice.
                Check.That<PreCondition>().WithId("710201000404").IsTrue(!m_initialized);
                m_initialized = true;

                m_timeBars = timeBars;
                
                int curElemId = 0;

                // Label views are fetched by position 0 to 6 in the order produced by this mapper
                // from the culture's first day of week, so label ids follow display order rather
                // than enum order.
                var weekMapper = new DayOfWeekMapper(SystemCulture.Current.DateTimeFormat.FirstDayOfWeek, (int) DayOfWeek.Monday);
                var orderedDayOfWeek = EnumHelper<DayOfWeek>.Values.OrderBy(weekMapper.MappedValue);
                foreach (DayOfWeek dayOfWeek in orderedDayOfWeek)
                {
                    TextView label = m_weekProgPageFragment.FindViewById<TextView>(ResourceHelper.DayLabelViewId(curElemId));

                    m_labelMap.Add(dayOfWeek, label);
                    
                    // Each handler below captures its own day value.
                    DayOfWeek day = dayOfWeek;
                    TimebarFragment timebar = m_timeBars[day];

                    // Outside copy mode, or on the source day, a click does nothing. Otherwise it
                    // toggles the day: removal redraws the day's own plan, and adding previews the
                    // source plan. The weekly plan itself is untouched until Apply.
                    timebar.Click += (sender, args) =>
                                     {
                                         if (!m_source.HasValue)
                                         {
                                             return;
                                         }

                                         if (m_source.Value == day)
                                         {
                                             return;
                                         }

                                         if (m_targets.Contains(day))
                                         {
                                             m_targets.Remove(day);
                                             m_timeBars[day].Redraw(m_weeklyPlan[day]);
                                             _DrawCopyState(day, eCopyState.UnselectedTarget);
                                         }
                                         else
                                         {
                                             m_targets.Add(day);
                                             m_timeBars[day].Redraw(m_weeklyPlan[m_source.Value]);
                                             _DrawCopyState(day, eCopyState.Target);
                                         }
                                     };

                    // Starts copy mode only when none is running. It marks this day as source,
                    // marks the other six as unselected targets and raises CopyStarted.
                    timebar.LongClick += (sender, args) =>
                                         {
                                             if (Copying)
                                             {
                                                 return;
                                             }
                                             
                                             bool wentFromNoneToCopying = !Copying;
                                             m_source = day;
                                             _DrawCopyState(day, eCopyState.Source);

                                             if (wentFromNoneToCopying)
                                             {
                                                 foreach (DayOfWeek otherDay in EnumHelper<DayOfWeek>.Values.Where(x => x != m_source.Value))
                                                 {
                                                     _DrawCopyState(otherDay, eCopyState.UnselectedTarget);
                                                 }

                                                 if (CopyStarted != null)
                                                 {
                                                     CopyStarted(this, EventArgs.Empty);
                                                 }
                                             }
                                         };
                    
                    curElemId++;
                }
            }

            return this;
        }
        
        /// <summary>
        /// Redraws every timebar from the stored plan, so any target previews are discarded. It
        /// also resets all labels and clears source and targets. Passing false clears the state
        /// without raising CopyEnded.
        /// </summary>
        public void Reset(bool raiseEvents = true)
        {
            foreach (KeyValuePair<DayOfWeek, DailyPlan> kvp in m_weeklyPlan.DailyPlans(DayOfWeek.Monday))
            {
                DayOfWeek dayOfWeek = kvp.Key;
                DailyPlan dailyPlan = kvp.Value;
                m_timeBars[dayOfWeek].Redraw(dailyPlan);
            }

            foreach (DayOfWeek dayOfWeek in EnumHelper<DayOfWeek>.Values)
            {
                _DrawCopyState(dayOfWeek, eCopyState.None);
            }

            m_source = default(DayOfWeek?);
            m_targets.Clear();

            if (raiseEvents && CopyEnded != null)
            {
                CopyEnded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Requires an active copy. With no targets, the plan is unchanged but copy mode still
        /// ends.
        /// </summary>
        public void Apply()
        {
            Check.That<PreCondition>().WithId("710201000405").IsNotNull(m_source);

            DailyPlan dailyPlan = m_weeklyPlan[m_source.Value];

            foreach (DayOfWeek dayOfWeek in m_targets)
            {
                // Each target receives the result of Clone() rather than the source's DailyPlan
                // object itself.
                m_weeklyPlan[dayOfWeek] = dailyPlan.Clone();
            }

            // Redraws the timebars from the updated plan and ends copy mode, raising CopyEnded.
            Reset();
        }

        /// <summary>
        /// True exactly while a source day is set.
        /// </summary>
        public bool Copying
        {
            get
            {
                return m_source.HasValue;
            }
        }

        #region Nested types

        /// <summary>
        /// None is the idle look; the other three mark the source, a chosen target, and a day not
        /// chosen during copy mode.
        /// </summary>
        private enum eCopyState : byte
        {
            None = 0,
            Source,
            UnselectedTarget,
            Target,
        }

        #endregion
    }
}
