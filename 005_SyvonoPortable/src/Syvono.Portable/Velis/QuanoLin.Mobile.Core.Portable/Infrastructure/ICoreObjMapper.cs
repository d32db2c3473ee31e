/*
 * Declares a two-way mapper between transfer objects and entities. Every member is an overload of
 * Map that takes a source and a destination and returns the destination type. The compiler picks
 * the overload from the static types of both arguments. Several types exist in more than one
 * imported namespace, so some overloads spell out the full namespace to select the intended one.
 */
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Mobile.Entities;
using QuanoLin.Common.TimeProg;

namespace QuanoLin.Mobile.Core.Infrastructure
{
  public interface ICoreObjMapper
  {
    Plant Map(VelisPlantDTO source, Plant destination);
    PlantData Map(PlantDataDTO source, PlantData destination);
    SePlantData Map(SePlantDataDTO source, SePlantData destination);
    SlpPlantData Map(SlpPlantDataDTO source, SlpPlantData destination);
    MedPlantData Map(MedPlantDataDTO source, MedPlantData destination);
    BusError Map(BusErrorDTO source, BusError destination);
    PackedWeeklyPlan Map(PackedWeeklyPlanDTO source, PackedWeeklyPlan destination);
    PackedWeeklyPlanDTO Map(PackedWeeklyPlan source, PackedWeeklyPlanDTO destination);
    Sequence Map(SequenceDTO source, Sequence destination);
    PackedDailyPlan Map(PackedDailyPlanDTO source, PackedDailyPlan destination);
    PackedDailyPlanDTO Map(PackedDailyPlan source, PackedDailyPlanDTO destination);
    LocationDTO Map(Location source, LocationDTO destination);
    FuncStepItem Map(FuncStepItemDTO source, FuncStepItem destination);
    BrineNex.Common.TimeProg.PackedWeeklyPlan Map(BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO source, BrineNex.Common.TimeProg.PackedWeeklyPlan destination);
    BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO Map(BrineNex.Common.TimeProg.PackedWeeklyPlan source, BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO destination);
		/// <summary>
		/// The return type is qualified through Entities, while the destination parameter uses the
		/// unqualified name resolved by the usings.
		/// </summary>
		Entities.GmapsCountryBounds Map(GmapsCountryBoundsDTO source, GmapsCountryBounds destination);
		BrineNex.Common.Communications.Models.NumericVariableDTO Map(Entities.NumericVariable source, BrineNex.Common.Communications.Models.NumericVariableDTO destination);
		FuncStepItemDTO Map(FuncStepItem source, FuncStepItemDTO destination);
		ScheduledShowersDTO Map(ScheduledShowers source, ScheduledShowersDTO destination);
	}
}
