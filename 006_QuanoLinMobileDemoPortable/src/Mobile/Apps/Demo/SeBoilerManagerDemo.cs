/*
 * Works out whether a boiler plant should call for heat and what water temperature it aims for,
 * using stored plant data, the local clock, a water temperature probe and a heating-time
 * calculator. Both public methods share one private routine that reads the plant by gateway id. In
 * program modes that routine also sets a heat-request flag, and HeatRequestFor uses that flag in
 * place of its probe comparison.
 */
using System;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Demo
{
    public class SeBoilerManagerDemo
    {
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();
        public readonly Injectable<WaterTemperatureProbeDemo> Probe = new Injectable<WaterTemperatureProbeDemo>();
        public readonly Injectable<IWheCalculatorFactory> WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();

        public bool HeatRequestFor(string gatewayId)
        {
            bool? heatRequestForProgramMode;

            var requestedTemperature = _ProcessedRequestedTemperatureFor(gatewayId, out heatRequestForProgramMode);

            // Outside program modes, heat is requested only when the target is above both the
            // probe reading and 16. The -1 returned for a switched-off plant therefore never
            // requests heat.
            var heatRequestForInAllOtherModes = requestedTemperature > Probe._.Value && requestedTemperature > 16m;

            // A null flag means the plant is not in a program mode, so the comparison above
            // decides.
            return heatRequestForProgramMode ?? heatRequestForInAllOtherModes;
        }

        public decimal ProcessedRequestedTemperatureFor(string gatewayId)
        {
            bool? heatRequestForProgramMode;

            return _ProcessedRequestedTemperatureFor(gatewayId, out heatRequestForProgramMode);
        }

        private decimal _ProcessedRequestedTemperatureFor(string gatewayId, out bool? heatRequestForProgramMode)
        {
            heatRequestForProgramMode = null;

            var plant = Database._.Plants.Get(gatewayId);
            var sePlantData = Database._.SePlantData.Get(gatewayId);

            // The -1 result sits below the 16 threshold, so HeatRequestFor returns false.
            if (!sePlantData.On)
                return -1m;

            switch (sePlantData.Mode)
            {
                case eSePlantMode.TimeProg:
                case eSePlantMode.TimeProgMaster:
                case eSePlantMode.TimeProgFrostProtection:
                case eSePlantMode.TimeProgMasterFrostProtection:
                    var timeProg = Database._.TimeProgs.TryGet(gatewayId);

                    // The flag stays null here, so HeatRequestFor compares 16 against the 16
                    // threshold, which is never greater, and returns false.
                    if (timeProg == null) return 16m;

                    var clock = Clock._;
                    var now = plant.LocalTime(clock);
                    var nearestTemperatureSetpoint = timeProg.WeeklyPlan.NearestTemperatureSetpoint(now);

                    if (nearestTemperatureSetpoint == null) return 16m;

                    var wheCalculator = WheCalculatorFactory._.Create(gatewayId);
                    var requiredTime = wheCalculator.TimeRequiredToHeatWater(Probe._.Value, nearestTemperatureSetpoint.Item2);
                    var timeToSetpoint = nearestTemperatureSetpoint.Item1.Subtract(now);

                    // Heating starts once the time left is no more than the time needed: a
                    // setpoint 30 minutes away that needs 45 minutes of heating gives true, if the
                    // stored requested temperature is also above 16.
                    heatRequestForProgramMode = timeToSetpoint <= requiredTime && sePlantData.RequestedTemperature > 16m;

                    return heatRequestForProgramMode.ValueOrDefault() ? nearestTemperatureSetpoint.Item2 : 16m;

                case eSePlantMode.OfflineTimeProg:
                case eSePlantMode.OfflineTimeProgMaster:
                    return sePlantData.RequestedTemperature;

                case eSePlantMode.Boost:
                case eSePlantMode.BoostFrostProtection:
                    return sePlantData.BoostRequestedTemperature;

                default:
                    // Modes not listed above are rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
