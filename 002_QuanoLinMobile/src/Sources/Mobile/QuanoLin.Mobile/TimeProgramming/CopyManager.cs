/*
 * Runs a copy-and-paste mode over a seven-day weekly plan, where each day is shown in its own
 * layout. A long click on a day's header or day button makes that day the source, shows each day's
 * copy-me button (hidden again on the source) and raises CopyStarted. Later clicks on other days
 * toggle them as targets and preview the source's daily plan through the renderer, without
 * changing the plan. Apply clones the source into every target; Reset drops the selection. Both
 * restore the buttons, re-render every day from the plan and raise CopyEnded with true or false.
 * WeeklyPlan must be set before any click or Apply, because those read m_weeklyPlan.
 */
namespace QuanoLin.Mobile.TimeProgramming
{
	using QuanoLin.Common.TimeProg;
	using Android.Content;
	using Android.Graphics;
	using Android.Views;
	using Android.Widget;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UtilsLite.Diagnostics;

	public class CopyManager
	{
		private readonly Context m_context;
		private readonly IWeeklyPlanRenderer m_renderer;
		private readonly IDictionary<DayOfWeek, RelativeLayout> m_layoutMap;
		/// <summary>
		/// Null means no copy is in progress; Copying is derived from this field alone.
		/// </summary>
		private DayOfWeek? m_source;
		private WeeklyPlan m_weeklyPlan;
		private readonly object m_locker = new object();
		/// <summary>
		/// Days chosen as paste targets; the source day is never added, because clicks on it return
		/// early.
		/// </summary>
		private readonly List<DayOfWeek> m_targets = new List<DayOfWeek>();

		public CopyManager(Context context, IWeeklyPlanRenderer renderer, IDictionary<DayOfWeek, RelativeLayout> layoutMap)
		{
			Check.That<PreCondition>().WithId("710201001337").IsNotNull(context);
			Check.That<PreCondition>().WithId("710201001338").IsNotNull(renderer);
			Check.That<PreCondition>().WithId("710201001339").IsNotNull(layoutMap);
			// Exactly seven entries are required, one layout per day of the week.
			Check.That<PreCondition>().WithId("710201001340").IsTrue(layoutMap.Count == 7);
			Check.That<PreCondition>().WithId("710201001341").IsTrue(layoutMap.Values.All(x => x != null));

			m_layoutMap = layoutMap;
			m_context = context;
			m_renderer = renderer;

			foreach (var layoutKV in layoutMap)
			{
				// Held per iteration so each handler acts on its own day rather than on the last
				// day of the loop.
				var dayOfWeek = layoutKV.Key;
				var button = layoutKV.Value.FindViewById<Button>(Resource.Id.p10_btn_day_week);
				var topRelativeLayout = layoutKV.Value.FindViewById<RelativeLayout>(Resource.Id.p10_rtl_top);
				topRelativeLayout.LongClick += (
					(s, e) =>
						{
							// While a copy is in progress, further long clicks are ignored, so the
							// source can't change mid-selection.
							if (Copying)
							{
								return;
							}
							m_source = dayOfWeek;
							button.SetTextColor(Color.White);
							button.SetBackgroundResource(Resource.Drawable.bkg_btn_selected);
							foreach (var item in m_layoutMap.Values)
							{
								item.FindViewById<Button>(Resource.Id.p10_btn_copy).Visibility = ViewStates.Gone;
								item.FindViewById<Button>(Resource.Id.p10_btn_copy_me).Visibility = ViewStates.Visible;
								item.FindViewById<Button>(Resource.Id.p10_btn_paste).Visibility = ViewStates.Gone;
							}
							((View) button.Parent.Parent).FindViewById<Button>(Resource.Id.p10_btn_copy_me).Visibility = ViewStates.Gone;
							// The delegate is read into a local so a handler removed between the
							// null check and the call can't cause a null invocation.
							var h = CopyStarted;
							if (h != null)
							{
								h(this, EventArgs.Empty);
							}
						});
				// Same start-copy behaviour as the header's long click, so either area can start a
				// copy.
				button.LongClick += (
					(s, e) =>
						{
							if (Copying)
							{
								return;
							}
							m_source = dayOfWeek;
							button.SetTextColor(Color.White);
							button.SetBackgroundResource(Resource.Drawable.bkg_btn_selected);
							foreach (var item in m_layoutMap.Values)
							{
								item.FindViewById<Button>(Resource.Id.p10_btn_copy).Visibility = ViewStates.Gone;
								item.FindViewById<Button>(Resource.Id.p10_btn_copy_me).Visibility = ViewStates.Visible;
								item.FindViewById<Button>(Resource.Id.p10_btn_paste).Visibility = ViewStates.Gone;
							}
							((View)button.Parent.Parent).FindViewById<Button>(Resource.Id.p10_btn_copy_me).Visibility = ViewStates.Gone;
							var h = CopyStarted;
							if (h != null)
							{
								h(this, EventArgs.Empty);
							}
						});
				topRelativeLayout.Click += ((s, e) => _ManageCopyOnOtherDay(dayOfWeek, button));
				button.Click += ((s, e) => _ManageCopyOnOtherDay(dayOfWeek, button));
				button.Tag = dayOfWeek.ToString();
			}
		}

		/// <summary>
		/// Toggles a day as a target. Example: source Monday, click Wednesday: it is added, drawn
		/// with Monday's plan and shows paste; click again: it is removed, redrawn with its own
		/// plan and shows copy-me.
		/// </summary>
		private void _ManageCopyOnOtherDay(DayOfWeek dayOfWeek, Button button)
		{
			// Clicks outside copy mode do nothing here.
			if (!m_source.HasValue)
			{
				return;
			}
			if (m_source.Value == dayOfWeek)
			{
				return;
			}
			if (m_targets.Contains(dayOfWeek))
			{
				m_targets.Remove(dayOfWeek);
				m_renderer.RenderDay(dayOfWeek, m_weeklyPlan[dayOfWeek]);
			}
			else
			{
				m_targets.Add(dayOfWeek);
				m_renderer.RenderDay(dayOfWeek, m_weeklyPlan[m_source.Value]);
			}
			var parent = (View)button.Parent.Parent;
			parent.FindViewById<Button>(Resource.Id.p10_btn_copy).Visibility = ViewStates.Gone;
			parent.FindViewById<Button>(Resource.Id.p10_btn_copy_me).Visibility = ViewStates.Gone;
			// A visible paste button marks a day that was a target before this click, so the
			// toggle returns it to copy-me.
			if (parent.FindViewById<Button>(Resource.Id.p10_btn_paste).Visibility == ViewStates.Visible)
			{
				parent.FindViewById<Button>(Resource.Id.p10_btn_paste).Visibility = ViewStates.Gone;
				parent.FindViewById<Button>(Resource.Id.p10_btn_copy_me).Visibility = ViewStates.Visible;
				return;
			}
			parent.FindViewById<Button>(Resource.Id.p10_btn_paste).Visibility = ViewStates.Visible;
			parent.FindViewById<Button>(Resource.Id.p10_btn_copy_me).Visibility = ViewStates.Gone;
		}

		private void _Reset()
		{
			foreach (var layoutKV in m_layoutMap)
			{
				var topRelativeLayout = layoutKV.Value;
				var button = topRelativeLayout.FindViewById<Button>(Resource.Id.p10_btn_day_week);
				button.SetTextColor(m_context.Resources.GetColor(Resource.Color.color_text_form));
				button.SetBackgroundResource(Resource.Drawable.bkg_btn_not_selected);
				topRelativeLayout.FindViewById<Button>(Resource.Id.p10_btn_copy_me).Visibility = ViewStates.Gone;
				topRelativeLayout.FindViewById<Button>(Resource.Id.p10_btn_paste).Visibility = ViewStates.Gone;
			}
			// Redraws every day from the stored plan, which discards unapplied previews and shows
			// any copies that Apply just stored.
			foreach (var kvPair in m_weeklyPlan)
			{
				var dayOfWeek = kvPair.Key;
				var dailyPlan = kvPair.Value;
				m_renderer.RenderDay(dayOfWeek, dailyPlan);
			}
			m_source = null;
			m_targets.Clear();
			m_renderer.ShowOrHideAddButtons(m_weeklyPlan);
		}

		/// <summary>
		/// Returns this so the call can be chained after construction.
		/// </summary>
		public CopyManager WeeklyPlan(WeeklyPlan weeklyPlan)
		{
			Check.That<PreCondition>().WithId("150306113411").IsNotNull(weeklyPlan);

			m_weeklyPlan = weeklyPlan;
			return this;
		}

		public bool Copying { get { return m_source != null; } }

		public event EventHandler CopyStarted;

		public event EventHandler<UtilsLite.EventArgs<bool>> CopyEnded;

		public void Reset()
		{
			_Reset();

			var h = CopyEnded;
			if (h != null)
			{
				h(this, new UtilsLite.EventArgs<bool>(false));
			}
		}

		public void Apply()
		{
			// Calling Apply outside copy mode fails this precondition.
			Check.That<PreCondition>().WithId("710201001343").IsNotNull(m_source);

			var sourceDaily = m_weeklyPlan[m_source.Value];
			foreach (var e in m_targets)
			{
				// Each target gets its own Clone() result instead of a reference to the source's
				// daily plan object.
				m_weeklyPlan[e] = sourceDaily.Clone();
			}
			// Runs after the writes so the redraw shows the pasted plans.
			_Reset();
			var h = CopyEnded;
			if (h != null)
			{
				h(this, new UtilsLite.EventArgs<bool>(true));
			}
		}
	}
}
