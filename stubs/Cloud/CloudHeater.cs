// What the heater of a cloud plant runs with after a write (part of the cloud stand-in, see Cloud): the processed requested
// showers or temperature of each kind, computed from the plant's state as the demo's boiler simulators compute them (part 006:
// BoilerManagerDemo, SeBoilerManagerDemo, MedBoilerManagerDemo; the Slp demo keeps what SlpPredictor computes), with the
// plant's water temperature in place of the demo's probe and its local time from its UTC offset.
using System;
using System.Collections.Generic;
using System.Linq;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Utils;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Entities;
using SlpPackedWeeklyPlan = BrineNex.Common.TimeProg.PackedWeeklyPlan;
using SlpWeeklyPlan = BrineNex.Common.TimeProg.WeeklyPlan;

namespace QuanoLin.Cloud
{
    public static class CloudHeater
    {
        private const decimal k_offTemperature = -1m;
        private const decimal k_idleTemperature = 16m;

        private static readonly CoreObjMapper ms_mapper = new CoreObjMapper();

        /// <summary>Sets the processed values of the plant's data (of whichever kind it has) from what it now holds</summary>
        public static void Process(CloudPlant plant)
        {
            var now = DateTime.UtcNow.AddMinutes(plant.Plant.UtcOffset);
            if (plant.PlantData != null)
            {
                plant.PlantData.ProcessedRequestedShowers = _Showers(plant, now);
            }
            if (plant.SePlantData != null)
            {
                plant.SePlantData.ProcessedRequestedTemperature = _SeTemperature(plant, now);
            }
            if (plant.MedPlantData != null)
            {
                plant.MedPlantData.ProcessedRequestedTemperature = _MedTemperature(plant, now);
            }
            if (plant.SlpPlantData != null)
            {
                plant.SlpPlantData.ProcessedRequestedTemperature = _SlpTemperature(plant, now);
            }
        }

        private static WeeklyPlan _WeeklyPlan(CloudPlant plant)
        {
            return plant.TimeProg?.DailyPlans == null ? null : ms_mapper.Map(plant.TimeProg, new PackedWeeklyPlan()).ToWeeklyPlan();
        }

        private static decimal _Setting(CloudPlant plant, ePlantSettingIdDTO id)
        {
            return plant.Settings.TryGetValue(id, out var value) ? value : 0m;
        }

        /// <summary>The time to heat the water from one temperature to another at the heat rate (degrees an hour, at least one), as WheCalculator reckons it</summary>
        private static TimeSpan _TimeToHeat(decimal fromTemperature, decimal toTemperature, decimal heatRate)
        {
            return fromTemperature >= toTemperature ? TimeSpan.Zero : TimeSpan.FromMinutes((double)((toTemperature - fromTemperature) * 60m / Math.Max(heatRate, 1m)));
        }

        /// <summary>The programme's next setpoint where the heater must heat for it by now, or the idle temperature</summary>
        private static decimal _ProgrammeTemperature(CloudPlant plant, DateTime now, decimal waterTemperature, decimal requestedTemperature, ePlantSettingIdDTO heatRate)
        {
            var setpoint = _WeeklyPlan(plant)?.NearestTemperatureSetpoint(now);
            if (setpoint == null)
            {
                return k_idleTemperature;
            }
            var required = _TimeToHeat(waterTemperature, setpoint.Item2, _Setting(plant, heatRate));
            return setpoint.Item1.Subtract(now) <= required && requestedTemperature > k_idleTemperature ? setpoint.Item2 : k_idleTemperature;
        }

        private static int _Showers(CloudPlant plant, DateTime now)
        {
            var data = plant.PlantData;
            if (!data.On)
            {
                return 0;
            }
            switch ((eVelisPlantMode)data.Mode)
            {
                case eVelisPlantMode.DailyProg:
                case eVelisPlantMode.Automatic:
                    return _WeeklyPlan(plant)?.NearestShowers(now)?.Item2 ?? 0;
                case eVelisPlantMode.ManualECO:
                case eVelisPlantMode.Night:
                    return data.RequestedShowers;
                default:
                    return data.ProcessedRequestedShowers;
            }
        }

        private static decimal _SeTemperature(CloudPlant plant, DateTime now)
        {
            var data = plant.SePlantData;
            if (!data.On)
            {
                return k_offTemperature;
            }
            switch ((eSePlantMode)data.Mode)
            {
                case eSePlantMode.TimeProg:
                case eSePlantMode.TimeProgMaster:
                case eSePlantMode.TimeProgFrostProtection:
                case eSePlantMode.TimeProgMasterFrostProtection:
                    return _ProgrammeTemperature(plant, now, data.WaterTemperature, data.RequestedTemperature, ePlantSettingIdDTO.SeHeatingRate);
                case eSePlantMode.OfflineTimeProg:
                case eSePlantMode.OfflineTimeProgMaster:
                    return data.RequestedTemperature;
                case eSePlantMode.Boost:
                case eSePlantMode.BoostFrostProtection:
                    return data.BoostRequestedTemperature;
                default:
                    return data.ProcessedRequestedTemperature;
            }
        }

        private static decimal _MedTemperature(CloudPlant plant, DateTime now)
        {
            var data = plant.MedPlantData;
            if (!data.On)
            {
                return k_offTemperature;
            }
            switch ((eMedPlantMode)data.Mode)
            {
                case eMedPlantMode.Manual:
                    return data.RequestedTemperature;
                case eMedPlantMode.Low:
                case eMedPlantMode.Medium:
                case eMedPlantMode.High:
                case eMedPlantMode.Auto:
                    return _ProgrammeTemperature(plant, now, data.WaterTemperature, data.RequestedTemperature, ePlantSettingIdDTO.MedHeatingRate);
                default:
                    return data.ProcessedRequestedTemperature;
            }
        }

        /// <summary>As SlpPredictor: off (or on holiday without boost) the idle temperature; else comfort, or in programme mode the band's
        /// temperature (the next band's where pre-heating must start by now); extreme economy caps it at the heating threshold without boost</summary>
        private static decimal _SlpTemperature(CloudPlant plant, DateTime now)
        {
            var data = plant.SlpPlantData;
            if (!data.On || (data.HolidayUntil > now && !data.BoostOn))
            {
                return k_idleTemperature;
            }
            var programme = data.PlantMode == eSlpPlantModeDTO.Program && !data.BoostOn;
            var weeklyPlan = !programme ? null
                : plant.RemoteTimeProgs.TryGetValue(eProgIdDTO.eProgIdCirculationPump_Slp, out var packed) ? ms_mapper.Map(packed, new SlpPackedWeeklyPlan()).ToWeeklyPlan()
                : new SlpWeeklyPlan((IEnumerable<int>)null, 0, 0m, 0m);
            Func<int, decimal> bandTemperature = id => id == (int)eProgrammedTemperature.Reduced ? data.ReducedTemperature : data.ComfortTemperature;
            var temperature = programme ? bandTemperature(weeklyPlan[now.DayOfWeek].SliceContaining(now.TimeOfDay).TemperatureId) : data.ComfortTemperature;
            var threshold = _Setting(plant, ePlantSettingIdDTO.SlpMaxGreenTemperature);
            if (data.OperativeMode == eSlpOperativeModeDTO.Green && !data.BoostOn && temperature > threshold)
            {
                temperature = threshold;
            }
            if (programme && _Setting(plant, ePlantSettingIdDTO.SlpPreHeatingOnOff) != 0)
            {
                var next = weeklyPlan.NextSlicesFromNowOn(now).First();
                var nextTemperature = bandTemperature(next.Item3);
                if (next.Item1.Subtract(now) < _TimeToHeat(data.WaterTemperature, nextTemperature, _Setting(plant, ePlantSettingIdDTO.SlpHeatingRate))
                    && nextTemperature > data.WaterTemperature)
                {
                    temperature = nextTemperature;
                }
            }
            return temperature;
        }
    }
}
