/*
 * Converts between the mobile core entities and their transfer DTOs, with one Map overload per
 * type pair that fills a destination supplied by the caller and returns it. Composite types are
 * built by calling the element overloads with newly created destinations, so weekly plans map to
 * daily plans, daily plans map to scheduled showers, and a plant maps its location. Most overloads
 * return null for a null source, while the weekly plan, sequence and remote weekly plan overloads
 * check for non-null arguments through Check preconditions instead. Enumerations mostly go through
 * EnumMapper, but the plant mode and state values in the _CustomMap helpers are cast directly.
 * Remote weekly plans are passed to a SlpTimeProgMapper held in a field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using RemotePackedWeeklyPlan = BrineNex.Common.TimeProg.PackedWeeklyPlan;
using RemotePackedWeeklyPlanDTO = BrineNex.Common.Communications.Models.Remote.TimeProg.PackedWeeklyPlanDTO;

namespace QuanoLin.Mobile.Core.Infrastructure
{
    /// <summary>
    /// Implementation of <see cref="ICoreObjMapper"/> containing mapping between all the Core entities and their DTOs.
    /// </summary>
    public class CoreObjMapper : ICoreObjMapper
    {
        /// <summary>
        /// One instance is created per CoreObjMapper and shared by both remote weekly plan
        /// overloads, which only check their arguments and then forward to it.
        /// </summary>
        private readonly SlpTimeProgMapper m_slpTimeProgMapper = new SlpTimeProgMapper();

        #region methods ************************************************************************

        public PackedWeeklyPlan Map(PackedWeeklyPlanDTO source, PackedWeeklyPlan destination)
        {
            // Unlike most overloads here, a null argument does not produce a null result; both
            // arguments are checked as preconditions, and each check has its own id.
            Check.That<PreCondition>().WithId("710201001534").IsNotNull(source);
            Check.That<PreCondition>().WithId("710201001535").IsNotNull(destination);

            // A fresh list replaces whatever the destination held, so a reused destination never
            // keeps daily plans from an earlier mapping. The foreach dereferences
            // source.DailyPlans, so a null collection there throws instead of mapping to an empty
            // list.
            destination.DailyPlans = new List<PackedDailyPlan>();
            // Each daily plan is mapped into a new entity. A null entry maps to null and stays in
            // the list as a null element, so the count and order match the source.
            foreach (PackedDailyPlanDTO dailyPlanDto in source.DailyPlans)
                destination.DailyPlans.Add(Map(dailyPlanDto, new PackedDailyPlan()));

            return destination;
        }

        public PackedWeeklyPlanDTO Map(PackedWeeklyPlan source, PackedWeeklyPlanDTO destination)
        {
            Check.That<PreCondition>().WithId("710201001536").IsNotNull(source);
            Check.That<PreCondition>().WithId("710201001537").IsNotNull(destination);

            // This builds an array, not a list, and it replaces any previous content. For example,
            // three entity daily plans become a three-element DTO array in the same order, and any
            // null entry stays null.
            destination.DailyPlans = source.DailyPlans
                .Select(d => Map(d, new PackedDailyPlanDTO()))
                .ToArray();

            return destination;
        }

        public Sequence Map(SequenceDTO source, Sequence destination)
        {
            Check.That<PreCondition>().WithId("710201000729").IsNotNull(source);
            Check.That<PreCondition>().WithId("710201000730").IsNotNull(destination);

            // The values object is assigned directly, not copied element by element, so the entity
            // and the DTO refer to the same instance.
            destination.YValues = source.Values;
            // The false argument is the same flag that other calls in this class pass by the name
            // ignoreMissingMapping.
            destination.Kind = EnumMapper.Map(source.Kind).To<eSequenceKind>(false);
            destination.Period = EnumMapper.Map(source.Period).To<eSequencePeriod>(false);

            return destination;
        }

        public RemotePackedWeeklyPlan Map(RemotePackedWeeklyPlanDTO source, RemotePackedWeeklyPlan destination)
        {
            // The checks are chained on one Check object, and each one carries its own id.
            Check.That<PreCondition>().WithId("181022174525").IsNotNull(source)
                                      .WithId("181022174528").IsNotNull(destination);

            // This overload adds nothing beyond the precondition checks; the conversion itself,
            // and the object returned, come from the shared SlpTimeProgMapper.
            return m_slpTimeProgMapper.Map(source, destination);
        }

        public RemotePackedWeeklyPlanDTO Map(RemotePackedWeeklyPlan source, RemotePackedWeeklyPlanDTO destination)
        {
            Check.That<PreCondition>().WithId("181022175446").IsNotNull(source)
                                      .WithId("181022175449").IsNotNull(destination);

            // This is the reverse direction of the overload above and uses the same mapper
            // instance.
            return m_slpTimeProgMapper.Map(source, destination);
        }

        /// <summary>
        /// A null source returns null before the destination is touched. The destination itself is
        /// not checked, so a null destination fails at the first assignment.
        /// </summary>
        public Plant Map(VelisPlantDTO source, Plant destination)
        {
            //---
            if (source == null)
                return null;

            //--- Base-class info
            destination.GatewayId      = source.GatewayId;
            destination.Name           = source.Name;
            destination.GatewaySerial  = source.GatewaySerial;

            // A new Location is always created, but the Location overload returns null for a null
            // source location, so destination.Location becomes null in that case.
            destination.Location       = Map(source.Location, new Location());

            destination.NotifyOnErrors         = source.NotifyOnErrors;
            destination.NotifyOnReadyShowers   = source.NotifyOnReadyShowers;
            destination.NotifyOnCondensateTankFull = source.NotifyOnCondensateTankFull;

            destination.UtcOffset   = source.UtcOffset;
            destination.IsHpSystem  = source.IsHpSystem;

            // ignoreMissingMapping is false here, as it is for every EnumMapper call in this file.
            destination.WheType      = EnumMapper.Map(source.WheType).To<eWheType>(ignoreMissingMapping: false);
            destination.WheModelType = source.WheModelType;

            destination.IsOffline48H   = source.IsOffline48H;

            //--- Custom-mapping of fields that don't have the same type or must be extracted from other fields
            _CustomMap(source, destination);

            return destination;
        }

        public NumericVariableDTO Map(NumericVariable source, NumericVariableDTO destination)
        {
            if (source == null)
                return null;

            // Converting double to decimal throws OverflowException for NaN, for infinity, or for
            // a magnitude beyond decimal's range. A finite value such as 0.5 comes through as
            // 0.5m.
            destination.Min = (decimal)source.Min;
            destination.Max = (decimal)source.Max;
            destination.Value = (decimal)source.Value;
            destination.Step = (decimal)source.Step;

            return destination;
        }

        public NumericVariable Map(NumericVariableDTO source, NumericVariable destination)
        {
            if (source == null)
                return null;
            //---
            destination.Step      = (double) source.Step;
            destination.Min       = (double) source.Min;
            destination.Max       = (double) source.Max;
            destination.Value = (double)source.Value;

            return destination;
        }

        public ScheduledShowersDTO Map(ScheduledShowers source, ScheduledShowersDTO destination)
        {
            //---
            if (source == null)
                return null;

            //---
            destination.TimeOfDay      = source.TimeOfDay;
            destination.Quantity      = source.Quantity;
            destination.Temperature   = source.Temperature;

            return destination;
        }

        public ScheduledShowers Map(ScheduledShowersDTO source, ScheduledShowers destination)
        {
            //---
            if (source == null)
                return null;

            //---
            destination.TimeOfDay      = source.TimeOfDay;
            destination.Quantity      = source.Quantity;
            destination.Temperature   = source.Temperature;

            //---
            return destination;
        }

        public PlantData Map(PlantDataDTO source, PlantData destination)
        {
            //---
            if (source == null)
                return null;

            //--- base-class props
            destination.GatewayId = source.GatewayId;
            destination.On                        = source.On;
            destination.EcoActive                = source.EcoActive;
            destination.AvailableShowers        = source.AvailableShowers;
            destination.RequestedShowers        = source.RequestedShowers;
            destination.MaxRequestableShowers    = source.MaxRequestableShowers;
            destination.MaxAvailableShowers        = source.MaxAvailableShowers;
            destination.WaterTemperature        = source.WaterTemperature;
            destination.TimeP1                    = source.TimeP1;
            destination.ShowersP1                = source.ShowersP1;
            destination.RemainingTime            = source.RemainingTime;
            destination.ProcessedRequestedShowers = source.ProcessedRequestedShowers;

            //---Custom-mapping of fields that don't have the same type or must be extracted from other fields
            _CustomMap(source, destination);

            return destination;
        }

        public SePlantData Map(SePlantDataDTO source, SePlantData destination)
        {
            //---
            if (source == null)
                return null;

            //--- base-class props
            destination.GatewayId = source.GatewayId;
            destination.On                           = source.On;
            destination.WaterTemperature           = source.WaterTemperature;
            destination.ProcessedRequestedTemperature = source.ProcessedRequestedTemperature;
            destination.RequestedTemperature       = source.RequestedTemperature;
            destination.BoostRequestedTemperature  = source.BoostRequestedTemperature;
            destination.AntilegionellaRunning   = source.AntilegionellaRunning;
            destination.HeatRequest               = source.HeatRequest;
            destination.AvailableShowers           = source.AvailableShowers;

            //---Custom-mapping of fields that don't have the same type or must be extracted from other fields
            _CustomMap(source, destination);

            return destination;
        }

        public SlpPlantData Map(SlpPlantDataDTO source, SlpPlantData destination)
        {
            //---
            if (source == null)
                return null;

            //---
            destination.GatewayId = source.GatewayId;
            destination.On                             = source.On;
            destination.BoostOn                        = source.BoostOn;
            destination.WaterTemperature            = source.WaterTemperature;
            destination.ComfortTemperature           = source.ComfortTemperature;
            destination.ReducedTemperature           = source.ReducedTemperature;
            destination.ProcessedRequestedTemperature   = source.ProcessedRequestedTemperature;
            destination.PlantMode                    = EnumMapper.Map(source.PlantMode).To<eSlpPlantMode>(ignoreMissingMapping: false);
            destination.OperativeMode                = EnumMapper.Map(source.OperativeMode).To<eSlpOperativeMode>(ignoreMissingMapping: false);
            destination.HpState                        = EnumMapper.Map(source.HpState).To<eSlpHpState>(ignoreMissingMapping: false);
            destination.HolidayUntil                = source.HolidayUntil;

            return destination;
        }

        public MedPlantData Map(MedPlantDataDTO source, MedPlantData destination)
        {
            //---
            if (source == null)
                return null;

            //--- Base-plant info
            destination.GatewayId = source.GatewayId;
            destination.On                          = source.On;
            destination.WaterTemperature          = source.WaterTemperature;
            destination.ProcessedRequestedTemperature= source.ProcessedRequestedTemperature;
            destination.RequestedTemperature      = source.RequestedTemperature;
            destination.AntilegionellaRunning  = source.AntilegionellaRunning;
            destination.HeatRequest              = source.HeatRequest;
            destination.RemainingTime             = source.RemainingTime;
            destination.EcoActive                 = source.EcoActive;
            destination.AvailableShowers          = source.AvailableShowers;
            destination.PowerOptionOn             = source.PowerOptionOn;

            //---Custom-mapping of fields that don't have the same type or must be extracted from other fields
            _CustomMap(source, destination);

            return destination;
        }

        public BusError Map(BusErrorDTO source, BusError destination)
        {
            //---
            if (source == null)
                return null;

            // This is a flat copy of every error field, with no enum or type conversion.
            destination.GatewayId  = source.GatewayId;
            destination.UtcTimestamp   = source.UtcTimestamp;
            destination.FaultIndex     = source.FaultIndex;
            destination.Multiplicity   = source.Multiplicity;
            destination.FaultCode      = source.FaultCode;
            destination.Priority       = source.Priority;
            destination.ErrorDescription = source.ErrorDescription;
            destination.IsResettable   = source.IsResettable;
            destination.IsBlocking     = source.IsBlocking;

            return destination;
        }

        public PackedDailyPlanDTO Map(PackedDailyPlan source, PackedDailyPlanDTO destination)
        {
            //---
            if (source == null)
                return null;

            // Days is assigned directly. A null shower collection stays null rather than becoming
            // empty, because of the null-conditional operator; otherwise each shower goes into a
            // new DTO, in a new list.
            destination.Days = source.Days;
            destination.ScheduledShowers = source.ScheduledShowers?.Select(x => Map(x, new ScheduledShowersDTO())).ToList();

            return destination;
        }

        public PackedDailyPlan Map(PackedDailyPlanDTO source, PackedDailyPlan destination)
        {
            //---
            if (source == null)
                return null;

            //---
            destination.Days = source.Days;
            // This mirrors the entity-to-DTO direction. For example, a DTO with two showers yields
            // a new list of two ScheduledShowers entities, and a null shower entry yields a null
            // element.
            destination.ScheduledShowers = source.ScheduledShowers?.Select(x => Map(x, new ScheduledShowers())).ToList();

            return destination;
        }

        public LocationDTO Map(Location source, LocationDTO destination)
        {
            //---
            if (source == null)
                return null;

            //---
            destination.CountryCode = source.CountryCode;
            destination.Address       = source.Address;
            destination.CityName      = source.CityName;
            destination.CityId        = source.CityId;
            destination.Admin1Name    = source.Admin1Name;
            destination.Admin1Id      = source.Admin1Id;
            destination.Admin2Name    = source.Admin2Name;
            destination.Admin2Id      = source.Admin2Id;
            destination.PostalCode    = source.PostalCode;
            destination.Latitude      = source.Latitude;
            destination.Longitude     = source.Longitude;

            return destination;
        }

        public Location Map(LocationDTO source, Location destination)
        {
            //---
            if (source == null)
                return null;

            //---
            destination.CountryCode = source.CountryCode;
            destination.Address      = source.Address;
            destination.CityName     = source.CityName;
            destination.CityId       = source.CityId;
            destination.Admin1Name   = source.Admin1Name;
            destination.Admin1Id     = source.Admin1Id;
            destination.Admin2Name   = source.Admin2Name;
            destination.Admin2Id     = source.Admin2Id;
            destination.PostalCode   = source.PostalCode;
            destination.Latitude     = source.Latitude;
            destination.Longitude    = source.Longitude;

            return destination;
        }

        public FuncStepItem Map(FuncStepItemDTO source, FuncStepItem destination)
        {
            //---
            if (source == null)
                return null;

            //---
            destination.Type = EnumMapper.Map(source.Type).To<eFuncStepType>(ignoreMissingMapping: false);
            destination.X    = source.X;
            destination.Y    = source.Y;

            return destination;
        }

        public FuncStepItemDTO Map(FuncStepItem source, FuncStepItemDTO destination)
        {
            //---
            if (source == null)
                return null;

            //---
            destination.Type = EnumMapper.Map(source.Type).To<eFuncStepTypeDTO>(ignoreMissingMapping: false);
            destination.X    = source.X;
            destination.Y    = source.Y;

            return destination;
        }

        public GmapsCountryBounds Map(GmapsCountryBoundsDTO source, GmapsCountryBounds destination)
        {
            if (source == null)
                return null;

            // This copies the northeast and southwest corner coordinates and a separate marker
            // point, with no conversion.
            destination.CountryCode     = source.CountryCode;
            destination.NeLatitude      = source.NeLatitude;
            destination.NeLongitude     = source.NeLongitude;
            destination.SwLatitude      = source.SwLatitude;
            destination.SwLongitude     = source.SwLongitude;
            destination.MarkerLatitude  = source.MarkerLatitude;
            destination.MarkerLongitude = source.MarkerLongitude;

            return destination;
        }

        #endregion

        #region non-public methods *************************************************************

        void _CustomMap(VelisPlantDTO source, Plant destination)
        {
            // This reads ConsumptionsSettings without a null check, so it must be non-null on the
            // source or this member access throws a NullReferenceException.
            destination.Currency          = EnumMapper.Map(source.ConsumptionsSettings.Currency).To<eCurrency>(false);
            destination.ElectricityCost = source.ConsumptionsSettings.ElectricityCost;
        }

        void _CustomMap(PlantDataDTO source, PlantData destination)
        {
            // These are plain casts rather than EnumMapper calls, so the value passes across by
            // its underlying number with no mapping table involved.
            destination.Mode = (eVelisPlantMode) source.Mode;
            destination.State = (eVelisPlantState)source.State;
        }

        void _CustomMap(SePlantDataDTO source, SePlantData destination)
        {
            // Only Mode needs conversion for Se plant data, because it has no State field.
            destination.Mode = (eSePlantMode) source.Mode;
        }

        void _CustomMap(MedPlantDataDTO source, MedPlantData destination)
        {
            // The same plain cast is used for Med plant mode, so the numeric values of the DTO and
            // entity enums must line up.
            destination.Mode = (eMedPlantMode) source.Mode;
        }

        #endregion
    }
}
