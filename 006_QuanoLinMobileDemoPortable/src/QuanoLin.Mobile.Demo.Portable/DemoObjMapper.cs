/*
 * Adapts an ICoreObjMapper to the demo mapping interface: each Map overload hands its source and
 * destination to the same-typed overload of the wrapped mapper and returns that result unchanged.
 * The wrapped mapper is fixed at construction and must be non-null.
 */
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Demo.Infrastructure;
using QuanoLin.Mobile.Entities;
using R_TimeProg = BrineNex.Common.Communications.Models.Remote.TimeProg;
using RC_TimeProg = BrineNex.Common.TimeProg;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Demo {
    /// <summary>
    /// Object mapping utilities specific for demo.
    /// </summary>
    public class DemoObjMapper : IDemoObjMapper {
        /// <summary>
        /// Specifies the object mapper to use.
        /// </summary>
        public DemoObjMapper(ICoreObjMapper mapper) {
            // Rejecting null here means the forwarding overloads below never dereference a null
            // mapper.
            Check.That<PreCondition>().WithId("190429100731").IsNotNull(mapper);

            m_mapper = mapper;
        }
        private readonly ICoreObjMapper m_mapper;

        /// <summary>
        /// The destination is passed through as given, so the wrapped mapper decides whether it is
        /// filled in place or replaced.
        /// </summary>
        public NumericVariableDTO Map(NumericVariable source, NumericVariableDTO destination) {
            return m_mapper.Map(source, destination);
        }

        public PackedWeeklyPlanDTO Map(PackedWeeklyPlan source, PackedWeeklyPlanDTO destination) {
            return m_mapper.Map(source, destination);
        }

        public PackedDailyPlanDTO Map(PackedDailyPlan source, PackedDailyPlanDTO destination) {
            return m_mapper.Map(source, destination);
        }

        public ScheduledShowersDTO Map(ScheduledShowers source, ScheduledShowersDTO destination) {
            return m_mapper.Map(source, destination);
        }

        public LocationDTO Map(Location source, LocationDTO destination) {
            return m_mapper.Map(source, destination);
        }

        public FuncStepItemDTO Map(FuncStepItem source, FuncStepItemDTO destination) {
            return m_mapper.Map(source, destination);
        }

        /// <summary>
        /// This overload and the next map in opposite directions between the remote weekly-plan DTO
        /// and the common packed weekly plan; the R_TimeProg and RC_TimeProg aliases tell the
        /// same-named types apart.
        /// </summary>
        public RC_TimeProg.PackedWeeklyPlan Map(R_TimeProg.PackedWeeklyPlanDTO source, RC_TimeProg.PackedWeeklyPlan destination) {
            return m_mapper.Map(source, destination);
        }

        public R_TimeProg.PackedWeeklyPlanDTO Map(RC_TimeProg.PackedWeeklyPlan source, R_TimeProg.PackedWeeklyPlanDTO destination) {
            return m_mapper.Map(source, destination);
        }
    }
}
