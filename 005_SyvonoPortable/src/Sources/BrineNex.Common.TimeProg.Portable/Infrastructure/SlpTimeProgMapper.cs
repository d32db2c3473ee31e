/*
 * Converts weekly time programs between transfer DTOs and the time-programming model, in both
 * directions. Each direction maps a weekly plan by mapping its daily plans through the matching
 * daily overload. Each daily plan maps its slices, and slice start times move between whole
 * minutes and TimeSpan. A separate overload fills a Sequence entity from a SequenceDTO. Every
 * overload fills and returns the destination passed in, so callers can hand it a fresh object or
 * reuse one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

using BrineNex.Common.Communications.Models.Remote.TimeProg;

using TimePrograming = BrineNex.Common.TimeProg;


namespace QuanoLin.Mobile.Core.Infrastructure
{
    /// <summary>
    /// Maps packble Id-based entities to instance-based entities that support ByTheMinute weekly time
    /// programming as required in Slp mode.
    /// </summary>
    public class SlpTimeProgMapper
    {
        #region Operations

        /// <summary>
        /// Replaces the destination's daily plan list outright, so earlier entries are dropped. The
        /// scalar fields and the allowed temperature ids are assigned as they stand. A null source
        /// DailyPlans makes the foreach throw.
        /// </summary>
        public TimePrograming.PackedWeeklyPlan Map(PackedWeeklyPlanDTO source, TimePrograming.PackedWeeklyPlan destination)
        {
            Check.That<PreCondition>()
				.WithId("710201000715").IsNotNull(source)
				.WithId("710201000716").IsNotNull(destination);

            destination.DailyPlans = new List<TimePrograming.PackedDailyPlan>();

            foreach (PackedDailyPlanDTO daily in source.DailyPlans)
            {
                destination.DailyPlans.Add(
                    Map(daily, new TimePrograming.PackedDailyPlan())
                );
            }

            destination.DefaultTemperatureId = source.DefaultTemperatureId;
            destination.AllowedTemperatureIds = source.AllowedTemperatureIds;
            destination.BaseTemp = source.BaseTemp;
            destination.Tick = source.Tick;
            destination.MaxDailySwitches = source.MaxDailySwitches;
            destination.IsExtended = source.IsExtended;

            // When the source has no pilot extras, the destination keeps whatever PilotExtras it
            // already had, because nothing is assigned.
            PilotExtrasDTO pilotExtras = source.PilotExtras;
            if (pilotExtras != null)
            {
                destination.PilotExtras = new TimePrograming.PilotExtras
                {
                    Hidden = pilotExtras.Hidden,
                    ProgType = pilotExtras.ProgType.Map().To<TimePrograming.PilotExtras.eProgType>(ignoreMissingMapping: false),
                    ComfortTemp = pilotExtras.ComfortTemp,
                    PilotQuality = pilotExtras.PilotQuality,
                    PilotPeriodicity = pilotExtras.PilotPeriodicity,
                    ReducedTemp = pilotExtras.ReducedTemp
                };
            }

            return destination;
        }


        /// <summary>
        /// Slice start minutes become TimeSpans, so FromMinute 390 becomes 06:30. The slices are
        /// added in source order.
        /// </summary>
        public TimePrograming.PackedDailyPlan Map(PackedDailyPlanDTO source, TimePrograming.PackedDailyPlan destination)
        {
            Check.That<PreCondition>()
				.WithId("710201000727").IsNotNull(source)
				.WithId("710201000728").IsNotNull(destination);

            destination.Days = source.Days;

            destination.Slices = new List<TimePrograming.PackedDaySlice>();

            foreach (PackedDaySliceDTO slice in source.Slices)
            {
                destination.Slices.Add(
                    new TimePrograming.PackedDaySlice(TimeSpan.FromMinutes(slice.FromMinute), slice.TemperatureId)
                );
            }

            return destination;
        }

        #endregion

        #region Operations (added for mobileapp)

        /// <summary>
        /// Values map to YValues; Kind and Period go through enum mapping into the entity's own
        /// enum types.
        /// </summary>
        public Entities.Sequence Map(BrineNex.Common.Communications.Models.SequenceDTO source, Entities.Sequence destination)
        {
            Check.That<PreCondition>()
                .WithId("710201000729").IsNotNull(source)
                .WithId("710201000730").IsNotNull(destination);

            destination.YValues = source.Values;
            destination.Kind = source.Kind.Map().To<Entities.eSequenceKind>();
            destination.Period = source.Period.Map().To<Entities.eSequencePeriod>();

            return destination;
        }
        
       

        /// <summary>
        /// Reverse of the DTO-to-model weekly overload. ToArray builds the daily plan array
        /// immediately through the daily overload, so later changes to the source list do not reach
        /// the DTO.
        /// </summary>
        public PackedWeeklyPlanDTO Map(TimePrograming.PackedWeeklyPlan source, PackedWeeklyPlanDTO destination)
        {
            Check.That<PreCondition>()
                .WithId("710201000957").IsNotNull(source)
                .WithId("710201000958").IsNotNull(destination);

            destination.DefaultTemperatureId = source.DefaultTemperatureId;
            destination.AllowedTemperatureIds = source.AllowedTemperatureIds;
            destination.BaseTemp = source.BaseTemp;
            destination.Tick = source.Tick;

            destination.DailyPlans = source
                .DailyPlans
                .Select(d => Map(
                    d, new PackedDailyPlanDTO()
                    )
                )
                .ToArray();

            destination.MaxDailySwitches = source.MaxDailySwitches;
            destination.IsExtended = source.IsExtended;

            // As in the other direction, a null PilotExtras leaves the destination's existing
            // value untouched.
            TimePrograming.PilotExtras pilotExtras = source.PilotExtras;
            if (pilotExtras != null)
            {
                destination.PilotExtras = new PilotExtrasDTO
                {
                    Hidden = pilotExtras.Hidden,
                    ProgType = pilotExtras.ProgType.Map().To<PilotExtrasDTO.eProgType>(ignoreMissingMapping: false),
                    ComfortTemp = pilotExtras.ComfortTemp,
                    PilotQuality = pilotExtras.PilotQuality,
                    PilotPeriodicity = pilotExtras.PilotPeriodicity,
                    ReducedTemp = pilotExtras.ReducedTemp
                };
            }

            return destination;
        }


		/// <summary>
		/// Replaces Slices with a new array, mapping each slice in order through the slice
		/// overload.
		/// </summary>
		public PackedDailyPlanDTO Map(TimePrograming.PackedDailyPlan source, PackedDailyPlanDTO destination)
		{
			Check.That<PreCondition>()
                .WithId("710201000959").IsNotNull(source)
                .WithId("710201001000").IsNotNull(destination);

            destination.Days = source.Days;

            destination.Slices = source
                .Slices
                .Select(s => Map(
                    s, new PackedDaySliceDTO()
                    )
                )
                .ToArray();

            return destination;
		}


        public PackedDaySliceDTO Map(TimePrograming.PackedDaySlice source, PackedDaySliceDTO destination)
		{
			Check.That<PreCondition>()
                .WithId("710201001001").IsNotNull(source)
                .WithId("710201001002").IsNotNull(destination);
      
            // The int cast truncates any seconds, so 06:30:45 gives 390. A round trip through the
            // DTO-to-model daily overload turns 390 back into 06:30.
            destination.FromMinute = (int)source.FromTime.TotalMinutes;
            destination.TemperatureId = source.TemperatureId;

			return destination;
		}



        #endregion
    }
}
