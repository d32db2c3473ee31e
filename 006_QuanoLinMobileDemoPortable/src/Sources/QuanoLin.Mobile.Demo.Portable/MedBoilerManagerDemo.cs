/*
 * Works out, for one gateway's plant, the temperature being aimed for, whether to heat now and how
 * long heating takes. It uses the stored mode and requested temperature, the weekly program, the
 * clock, a demo water probe and a per-gateway heating-time calculator. One private method returns
 * the temperature and fills the other two results as out parameters. Each public method calls it
 * afresh and keeps one result, so every call repeats the database reads and creates a new
 * calculator.
 */
namespace QuanoLin.Mobile.Demo
{
    using System;
    using QuanoLin.Mobile.Core.Services;
    using QuanoLin.Mobile.Entities;
    using QuanoLin.Mobile.Entities.Repos;
    using UtilsLite;
    using UtilsLite.Patterns;

    public class MedBoilerManagerDemo
    {
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IClock> Clock = new Injectable<IClock>();
        public readonly Injectable<WaterTemperatureProbeDemo> Probe = new Injectable<WaterTemperatureProbeDemo>();
        public readonly Injectable<IWheCalculatorFactory> WheCalculatorFactory = new Injectable<IWheCalculatorFactory>();

        public bool HeatRequestFor(string gatewayId)
        {
            bool heatRequest;
            TimeSpan remainingTime;
            _ProcessedRequestedTemperatureFor(gatewayId, out heatRequest, out remainingTime);
            return heatRequest;
        }

        public decimal ProcessedRequestedTemperatureFor(string gatewayId)
        {
            bool heatRequest;
            TimeSpan remainingTime;
            return _ProcessedRequestedTemperatureFor(gatewayId, out heatRequest, out remainingTime);
        }

        public TimeSpan RemainingTimeFor(string gatewayId)
        {
            bool heatRequest;
            TimeSpan remainingTime;
            _ProcessedRequestedTemperatureFor(gatewayId, out heatRequest, out remainingTime);
            return remainingTime;
        }

        private decimal _ProcessedRequestedTemperatureFor(
            string gatewayId,
            out bool heatRequest,
            out TimeSpan remainingTime)
        {
            var plant = Database.@_.Plants.Get(gatewayId);
            var plantData = Database.@_.MedPlantData.Get(gatewayId);
            // An off plant yields -1, no heat and zero time before any calculator is created.
            if (!plantData.On)
            {
                heatRequest = false;
                remainingTime = TimeSpan.Zero;
                return decimal.MinusOne;
            }
            var wheCalculator = WheCalculatorFactory.@_.Create(gatewayId);
            switch (plantData.Mode)
            {
                case eMedPlantMode.Manual:
                    {
                        var requestedRemainingTime = wheCalculator.TimeRequiredToHeatWater(
                            Probe.@_.Value,
                            plantData.RequestedTemperature);
                        remainingTime = requestedRemainingTime;
                        // The time is set even when no heat is requested, for example when 40 is
                        // requested with the water at 45.
                        heatRequest = plantData.RequestedTemperature > Probe.@_.Value
                            && plantData.RequestedTemperature > 16;
                        return plantData.RequestedTemperature;
                    }
                case eMedPlantMode.Low:
                case eMedPlantMode.Medium:
                case eMedPlantMode.High:
                case eMedPlantMode.Auto:
                    {
                        var tp = Database.@_.TimeProgs.TryGet(gatewayId);
                        // A missing program or setpoint yields 16, no heat and zero time.
                        if (tp == null)
                        {
                            heatRequest = false;
                            remainingTime = TimeSpan.Zero;
                            return 16;
                        }

                        var localTime = plant.LocalTime(Clock.@_);
                        var procTemp = tp.WeeklyPlan.NearestTemperatureSetpoint(localTime);
                        if (procTemp == null)
                        {
                            heatRequest = false;
                            remainingTime = TimeSpan.Zero;
                            return 16;
                        }

                        var requestedRemainingTime = wheCalculator.TimeRequiredToHeatWater(
                            Probe.@_.Value,
                            procTemp.Item2);
                        remainingTime = requestedRemainingTime;
                        // Uses <=, so heating also starts when the setpoint is exactly the heating
                        // time away.
                        var mustHeat = procTemp.Item1.Subtract(localTime) <= requestedRemainingTime;

                        // The stored requested temperature only gates heating here, while the
                        // target comes from the setpoint. For example, a setpoint of 55 at 07:00,
                        // local time 06:00 and 90 minutes required gives 55 if the stored request
                        // exceeds 16, and 16 otherwise.
                        heatRequest = mustHeat && plantData.RequestedTemperature > 16;

                        return heatRequest ? procTemp.Item2 : 16;
                    }
            }
            // Mode values outside the listed cases leave the switch and throw.
            throw new ArgumentOutOfRangeException();
        }
    }
}
