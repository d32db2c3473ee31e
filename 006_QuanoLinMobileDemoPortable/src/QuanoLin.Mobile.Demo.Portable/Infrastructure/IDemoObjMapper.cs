/*
 * Declares overloaded Map methods that convert between entity, time-program and transfer objects,
 * each taking a source and a destination of the target type and returning a value of that type.
 * Overloads differ only by parameter types, so the compiler picks one from the argument types.
 */
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Entities;

using FuncStepItemDTO=BrineNex.Common.Communications.Models.Velis.FuncStepItemDTO;
using PackedWeeklyPlan=BrineNex.Common.TimeProg.PackedWeeklyPlan;


namespace QuanoLin.Mobile.Demo.Infrastructure
{
    public interface IDemoObjMapper
    {
        NumericVariableDTO Map(NumericVariable source, NumericVariableDTO destination);
        PackedWeeklyPlanDTO Map(QuanoLin.Common.TimeProg.PackedWeeklyPlan source, PackedWeeklyPlanDTO destination);
        PackedDailyPlanDTO Map(QuanoLin.Common.TimeProg.PackedDailyPlan source, PackedDailyPlanDTO destination);
        ScheduledShowersDTO Map(ScheduledShowers source, ScheduledShowersDTO destination);
        LocationDTO Map(Location source, LocationDTO destination);
        FuncStepItemDTO Map(Mobile.Entities.FuncStepItem source, FuncStepItemDTO destination);
        /// <summary>
        /// Together with the next overload, maps in both directions between the BrineNex weekly
        /// plan and the Remote transfer form.
        /// </summary>
        PackedWeeklyPlan Map(BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO source, PackedWeeklyPlan destination);
        BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO Map(PackedWeeklyPlan source, BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO destination);
    }
}
