/*
 * Estimates, for one gateway's plant, whether the boiler should heat, how long heating takes and
 * how many showers are being served. It draws on the stored plant data, the weekly time program,
 * the clock and a demo water probe, all read through the Injectable fields on each call. Each
 * public per-gateway method loads the plant, returns early when it is off, then switches on mode.
 * DailyProg and Automatic use the nearest showers in the weekly plan, while ManualECO and Night
 * use the stored requested count.
 */
namespace QuanoLin.Mobile.Demo
{
    using System;
    using QuanoLin.Mobile.Core.Configuration;
    using QuanoLin.Mobile.Entities;
    using QuanoLin.Mobile.Entities.Repos;
    using UtilsLite;
    using UtilsLite.Patterns;

    public class BoilerManagerDemo
    {
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();
        public readonly Injectable<WaterTemperatureProbeDemo> Probe = new Injectable<WaterTemperatureProbeDemo>();
        public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();

        /// <summary>
        /// Turns a shower count into a target temperature, then into minutes of heating from the
        /// probe reading (the gap divided by 12.9, times 60). For example, 2 showers gives about
        /// 45.10; with the probe at 30 that is 15.10 * 60 / 12.9, about 70.2 minutes. A reading at
        /// or above the target gives zero.
        /// </summary>
        private TimeSpan _RemainingTime(int requestedShowers)
        {
            var temperature = 1.4 * requestedShowers * (3.6 * 1000 * 1000) / 334880 + 15;
            var watersTemperature = (double) Probe.@_.Value;
            if (temperature <= watersTemperature)
                return TimeSpan.Zero;
            else
                return TimeSpan.FromMinutes((temperature - watersTemperature) * 60 / 12.9);
        }

        /// <summary>
        /// The plant record is fetched only to hand it, with the clock, to the settings' night
        /// test.
        /// </summary>
        private bool _IsNight(string gatewayId)
        {
            var plant = Database.@_.Plants.Get(gatewayId);
            return AppSettings.@_.IsNight(Clock.@_, plant);
        }

        /// <summary>
        /// Targets rise with the count, about 30.05, 45.10, 60.15 and 75.20 for 1 to 4 showers. The
        /// loop therefore ends on the largest count whose target lies strictly below the probe
        /// reading. A reading of 50 gives 2, a reading at or below about 30.05 gives 0, and the
        /// result never exceeds 4.
        /// </summary>
        public int AvailableShowers()
        {
            var availableShowers = 0;
            for (var showers = 1; showers <= 4; showers++)
            {
                var temperature = 1.4 * showers * (3.6 * 1000 * 1000) / 334880 + 15;
                if ((double) Probe.@_.Value > temperature)
                    availableShowers = showers;
            }
			return availableShowers;
        }

        public bool HeatRequestFor(string gatewayId)
        {
            var plant = Database.@_.Plants.Get(gatewayId);
            var plantData = Database.@_.PlantData.Get(gatewayId);
            // An off plant never requests heat, whatever its mode.
            if (!plantData.On)
                return false;
            switch (plantData.Mode)
            {
                case eVelisPlantMode.DailyProg:
                case eVelisPlantMode.Automatic:
                    var tp = Database.@_.TimeProgs.TryGet(gatewayId);
                    // Without a time program or upcoming showers there is nothing to heat for.
                    if (tp == null)
                        return false;
                    var localTime = plant.LocalTime(Clock.@_);
                    var showers = tp.WeeklyPlan.NearestShowers(localTime);
                    if (showers == null)
                        return false;
                    var remainingTime = _RemainingTime(showers.Item2);
                    // Heats once the time left before the next showers is shorter than the heating
                    // time; showers 60 minutes away needing 70.2 minutes gives true.
                    return showers.Item1.Subtract(localTime) < remainingTime;
                case eVelisPlantMode.ManualECO:
                    return plantData.RequestedShowers > AvailableShowers();
                case eVelisPlantMode.Night:
                    // The night test runs first, so outside night hours the shower comparison is
                    // skipped.
                    return _IsNight(gatewayId) && plantData.RequestedShowers > AvailableShowers();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the heating time toward the same goal HeatRequestFor uses. It gives zero when
        /// the plant is off, has no plan, or is in Night mode outside night hours.
        /// </summary>
        public TimeSpan RemainingTimeFor(string gatewayId)
        {
            var plant = Database.@_.Plants.Get(gatewayId);
            var plantData = Database.@_.PlantData.Get(gatewayId);
            if (!plantData.On)
                return TimeSpan.Zero;
            switch (plantData.Mode)
            {
                case eVelisPlantMode.DailyProg:
                case eVelisPlantMode.Automatic:
                    var tp = Database.@_.TimeProgs.TryGet(gatewayId);
                    if (tp == null)
                        return TimeSpan.Zero;
                    var localTime = plant.LocalTime(Clock.@_);
                    var showers = tp.WeeklyPlan.NearestShowers(localTime);
                    if (showers == null)
                        return TimeSpan.Zero;
                    return _RemainingTime(showers.Item2);
                case eVelisPlantMode.ManualECO:
                    return _RemainingTime(plantData.RequestedShowers);
                case eVelisPlantMode.Night:
                    if (_IsNight(gatewayId))
                        return _RemainingTime(plantData.RequestedShowers);
                    return TimeSpan.Zero;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Program modes report the count from the nearest planned showers. ManualECO and Night
        /// report the stored request, and Night does so at any time of day.
        /// </summary>
        public int ProcessedRequestedShowersFor(string gatewayId)
        {
            var plant = Database.@_.Plants.Get(gatewayId);
            var plantData = Database.@_.PlantData.Get(gatewayId);
            if (!plantData.On)
                return 0;
            switch (plantData.Mode)
            {
                case eVelisPlantMode.DailyProg:
                case eVelisPlantMode.Automatic:
                    var tp = Database.@_.TimeProgs.TryGet(gatewayId);
                    if (tp == null)
                        return 0;
                    var localTime = plant.LocalTime(Clock.@_);
                    var showers = tp.WeeklyPlan.NearestShowers(localTime);
                    if (showers == null)
                        return 0;
                    return showers.Item2;
                case eVelisPlantMode.ManualECO:
                case eVelisPlantMode.Night:
                    return plantData.RequestedShowers;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
