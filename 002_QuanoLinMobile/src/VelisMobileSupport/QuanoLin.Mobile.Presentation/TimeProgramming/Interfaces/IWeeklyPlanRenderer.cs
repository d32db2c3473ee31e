/*
 * Renders a weekly plan either as a whole week or one day at a time, toggles the add buttons, and
 * reports whether rendering succeeded.
 */
using System;
using System.Collections.Generic;
using Android;
using QuanoLin.Common.TimeProg;

namespace QuanoLin.Mobile.TimeProgramming
{
    public interface IWeeklyPlanRenderer
    {
        void RenderDay(DayOfWeek dayOfWeek, IEnumerable<ScheduledShowers> showersList);
        void ShowOrHideAddButtons(WeeklyPlan weeklyPlan);
        void RenderWeek(WeeklyPlan weeklyPlan);
        bool RenderedSuccessfully { get; }
    }
}
