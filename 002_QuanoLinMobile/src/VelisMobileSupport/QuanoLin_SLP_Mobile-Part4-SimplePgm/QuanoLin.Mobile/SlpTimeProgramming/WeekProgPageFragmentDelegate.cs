/*
 * Splits a weekly time-program page into a view side, which exposes resources and typed view
 * lookup, and a delegate for non-view work. That work covers temperature refresh, the time-program
 * set operation, edit-temperature intents, per-day timebar fragments and a can-submit check.
 */
using System;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core.Operations;
using Android.Support.V4.App;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
    public interface IWeekProgPageFragment
    {
        Android.Content.Res.Resources Resources { get; }
        TView FindViewById<TView>(int resourceId) where TView : Android.Views.View;
    }

    // Delegate this operation that doesn't belong to the responsibility of the view
    public interface IWeekProgPageFragmentDelegate
    {
        void RefreshTemperatures();
        AsyncOperationBase CreateSetTimeProgAsyncOperation();
        void FillEditTemperatureIntent(Android.Content.Intent intent, bool isEconomyTemp);
        TimebarFragment CreateTimeBarFragment(DayOfWeek dayOfWeek);
        bool CanSubmitTimeProg();
    }
}
