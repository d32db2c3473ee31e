/*
 * Writes the demo plants into the local database. Each _Add…Plant method first calls _AddPlant,
 * which stores the plant record, sets the probe and stores its consumption sequences, and then
 * writes the data rows for its kind. Velis plants get PlantData and a showers time programme. Med,
 * Andris and Power Russis share _AddMedData. The split long pipe and super efficient plants write
 * their own rows. Every write goes through an AddOrUpdate on a Database repository, keyed to one
 * of the gateway ids that DemoEnvironment supplies. Every data row uses the same water temperature
 * constant.
 */
using System;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Entities;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Demo {
    /// <summary>
    /// The demo plants, one of each kind, each with its data, settings, time programme and consumptions,
    /// as the demo proxies and the boiler simulators read them.
    /// </summary>
    public partial class DemoBootstrapper {
        /// <summary>The water temperature the probe reads in every demo boiler.</summary>
        private const decimal k_waterTemperature = 50m;

        #region Plants

        /// <summary>A Velis, on, following its time programme.</summary>
        private void _AddVelisPlant() {
            var gatewayId = DemoEnvironment._.GatewayId;
            // The bool marks a heat pump system. The last number is the consumption fill passed to
            // _CreateConsKwhSequences; the values used here run from 0.5 to 1.
            _AddPlant(gatewayId, DemoEnvironment._.GatewaySerial, "Velis", eWheType.Velis, false, 1);
            _AddVelisData(gatewayId, true, eVelisPlantMode.Automatic, 3);
        }

        /// <summary>A Velis Wi-Fi, off, in night mode.</summary>
        private void _AddVelisWifiPlant() {
            var gatewayId = DemoEnvironment._.GatewayId2;
            _AddPlant(gatewayId, DemoEnvironment._.GatewaySerial2, "Velis Wi-Fi", eWheType.Velis, false, 0.5);
            _AddVelisData(gatewayId, false, eVelisPlantMode.Night, 2);
        }

        /// <summary>A Power Russis heat pump of the Russian market, in manual mode.</summary>
        private void _AddPowerRussisPlant() {
            var gatewayId = DemoEnvironment._.GatewayId3;
            _AddPlant(gatewayId, DemoEnvironment._.GatewaySerial3, "Power Russis", eWheType.PowerRussis, true, 0.75);
            // 60 °C is requested. The market is not a field of the data row; _AddMedData stores it
            // as the WheMarket setting.
            _AddMedData(gatewayId, eMedPlantMode.Manual, 60m, eWheMarket.MktRu);
        }

        /// <summary>A Med, following its time programme.</summary>
        private void _AddMedPlant() {
            var gatewayId = DemoEnvironment._.GatewayId4;
            _AddPlant(gatewayId, DemoEnvironment._.GatewaySerial4, "Med", eWheType.Med, false, 1);
            _AddMedData(gatewayId, eMedPlantMode.Auto, 55m, eWheMarket.MktEu);
        }

        /// <summary>An Andris2 Top Wi-Fi heat pump, at the medium level of its time programme.</summary>
        private void _AddAndris2TopWifiPlant() {
            var gatewayId = DemoEnvironment._.GatewayId5;
            _AddPlant(gatewayId, DemoEnvironment._.GatewaySerial5, "Andris2 Top Wi-Fi", eWheType.Andris, true, 0.5);
            _AddMedData(gatewayId, eMedPlantMode.Medium, 55m, eWheMarket.MktEu);
        }

        /// <summary>An Andris2 Lux Wi-Fi heat pump, in manual mode.</summary>
        private void _AddAndris2LuxWiFiPlant() {
            var gatewayId = DemoEnvironment._.GatewayId6;
            _AddPlant(gatewayId, DemoEnvironment._.GatewaySerial6, "Andris2 Lux Wi-Fi", eWheType.Andris, true, 1);
            _AddMedData(gatewayId, eMedPlantMode.Manual, 65m, eWheMarket.MktEu);
        }

        /// <summary>A split long pipe heat pump, following its daily programme in auto mode.</summary>
        private void _AddSlpPlant() {
            var gatewayId = DemoEnvironment._.GatewayId7;
            _AddPlant(gatewayId, DemoEnvironment._.GatewaySerial7, "Split Long Pipe", eWheType.SplitLongPipe, true, 0.75);

            // Program plant mode with auto operative mode. While the plant is on, the Slp home
            // page shows ProcessedRequestedTemperature as the desired temperature, so it displays
            // 55, the comfort value.
            Database._.SlpPlantData.AddOrUpdate(new SlpPlantData {
                GatewayId = gatewayId,
                On = true,
                PlantMode = eSlpPlantMode.Program,
                OperativeMode = eSlpOperativeMode.Auto,
                HpState = eSlpHpState.Idle,
                ComfortTemperature = 55m,
                ReducedTemperature = 45m,
                ProcessedRequestedTemperature = 55m,
                WaterTemperature = k_waterTemperature
            });

            // The standard daily scenario, with its switches per day capped at the app-wide limit
            // of active time programme slices.
            var weeklyPlan = BrineNex.Common.TimeProg.SlpStandardScenarioFactory.CreateDaily();
            weeklyPlan.MaxDailySwitches = AppSettings._.MaxActiveTimeProgSlices;
            Database._.SlpTimeProgs.AddOrUpdate(new SlpTimeProg { GatewayId = gatewayId, WeeklyPlan = weeklyPlan });

            // SlpMaxSetpointTemperature 65 and SlpMinSetpointTemperature 40 become the Slp home
            // page's knob limits. For example, a dialled 70 is queued as 65. Each Min/Max pair
            // holds the range allowed for that limit: 50–75 for the maximum and 30–50 for the
            // minimum. The OnOff settings hold 1 or 0.
            _AddSettings(gatewayId,
                (ePlantSettingId.SlpMaxGreenTemperature, 55m),
                (ePlantSettingId.SlpMaxSetpointTemperature, 65m),
                (ePlantSettingId.SlpMaxSetpointTemperatureMin, 50m),
                (ePlantSettingId.SlpMaxSetpointTemperatureMax, 75m),
                (ePlantSettingId.SlpMinSetpointTemperature, 40m),
                (ePlantSettingId.SlpMinSetpointTemperatureMin, 30m),
                (ePlantSettingId.SlpMinSetpointTemperatureMax, 50m),
                (ePlantSettingId.SlpAntilegionellaOnOff, 1m),
                (ePlantSettingId.SlpPreHeatingOnOff, 0m),
                (ePlantSettingId.SlpHeatingRate, 10m),
                (ePlantSettingId.SlpHcHpMode, 0m));
        }

        /// <summary>A super efficient water heater, following its time programme.</summary>
        private void _AddSuperEffPlant() {
            var gatewayId = DemoEnvironment._.GatewayId8;
            _AddPlant(gatewayId, DemoEnvironment._.GatewaySerial8, "Super Efficient", eWheType.SuperEfficient, false, 1);

            // Program mode at 60 °C, with 70 °C for boost. Unlike the Slp row, this plant uses the
            // general TimeProgs table and also gets function step items.
            Database._.SePlantData.AddOrUpdate(new SePlantData {
                GatewayId = gatewayId,
                On = true,
                Mode = eSePlantMode.Program,
                RequestedTemperature = 60m,
                BoostRequestedTemperature = 70m,
                ProcessedRequestedTemperature = 60m,
                WaterTemperature = k_waterTemperature
            });
            Database._.TimeProgs.AddOrUpdate(new TimeProg { GatewayId = gatewayId, WeeklyPlan = _TemperaturesWeeklyPlan() });
            _AddFuncStepItems(gatewayId);

            // Night times are minutes after midnight. 22 * 60 = 1320 is 22:00 and 6 * 60 = 360 is
            // 06:00. The allowed windows are 20:00–23:00 for the night start and 04:00–09:00 for
            // the night end.
            _AddSettings(gatewayId,
                (ePlantSettingId.SeAntilegionellaOnOff, 1m),
                (ePlantSettingId.SeMaxSetpointTemperature, 75m),
                (ePlantSettingId.SeMaxSetpointTemperatureMin, 40m),
                (ePlantSettingId.SeMaxSetpointTemperatureMax, 80m),
                (ePlantSettingId.SePermanentBoostOnOff, 0m),
                (ePlantSettingId.SeAntiCoolingTemperature, 35m),
                (ePlantSettingId.SeAntiCoolingTemperatureMin, 20m),
                (ePlantSettingId.SeAntiCoolingTemperatureMax, 45m),
                (ePlantSettingId.SeAntiCoolingOnOff, 0m),
                (ePlantSettingId.SeNightModeOnOff, 0m),
                (ePlantSettingId.SeNightBeginAsMinutes, 22 * 60m),
                (ePlantSettingId.SeNightEndAsMinutes, 6 * 60m),
                (ePlantSettingId.SeNightBeginMinAsMinutes, 20 * 60m),
                (ePlantSettingId.SeNightBeginMaxAsMinutes, 23 * 60m),
                (ePlantSettingId.SeNightEndMinAsMinutes, 4 * 60m),
                (ePlantSettingId.SeNightEndMaxAsMinutes, 9 * 60m),
                (ePlantSettingId.SeHeatingRate, 15m),
                (ePlantSettingId.SeMaxGreenSetpointTemperature, 53m));
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Adds the plant, in the time zone of the phone, and its consumptions.
        /// </summary>
        private void _AddPlant(string gatewayId, string gatewaySerial, string name, eWheType wheType, bool isHpSystem, double consumptionsFill) {
            // Only the gateway id is checked here; the other arguments go into the record as
            // given.
            Check.That<PreCondition>().WithId("261210190101").IsNotNullOrEmpty(gatewayId);

            // the boiler simulators read the water temperature of every demo plant from the probe
            Probe._.Value = k_waterTemperature;

            Database._.Plants.AddOrUpdate(new Plant {
                GatewayId = gatewayId,
                GatewaySerial = gatewaySerial,
                Name = name,
                WheType = wheType,
                IsHpSystem = isHpSystem,
                UtcOffset = (int) Math.Round((Clock._.Now - Clock._.UtcNow).TotalMinutes),
                Location = new Location {
                    CountryCode = "IT",
                    Address = "Via Roma 1",
                    CityName = "Milano",
                    Admin1Name = "Lombardia",
                    Admin2Name = "Milano",
                    PostalCode = "20121",
                    Latitude = 45.4642,
                    Longitude = 9.19
                },
                NotifyOnErrors = true,
                NotifyOnReadyShowers = true,
                Currency = eCurrency.Euro,
                ElectricityCost = 0.25,
                CommunicationState = eGwCommunicationState.Ok
            });

            // Each sequence built from the fill and the gateway id is stored on its own.
            foreach (var sequence in _CreateConsKwhSequences(consumptionsFill, gatewayId))
                Database._.Sequences.AddOrUpdate(sequence);
        }

        /// <summary>
        /// Adds the data and the showers' time programme of a Velis.
        /// </summary>
        private void _AddVelisData(string gatewayId, bool on, eVelisPlantMode mode, int requestedShowers) {
            // Processed requested showers equals requested. Two showers are available, and both
            // the available and the requestable maximum are 4.
            Database._.PlantData.AddOrUpdate(new PlantData {
                GatewayId = gatewayId,
                On = on,
                Mode = mode,
                State = eVelisPlantState.Normal,
                RequestedShowers = requestedShowers,
                ProcessedRequestedShowers = requestedShowers,
                AvailableShowers = 2,
                MaxAvailableShowers = 4,
                MaxRequestableShowers = 4,
                WaterTemperature = k_waterTemperature
            });
            Database._.TimeProgs.AddOrUpdate(new TimeProg { GatewayId = gatewayId, WeeklyPlan = _ShowersWeeklyPlan() });
        }

        /// <summary>
        /// Adds the data, the settings, the temperatures' time programme and the showers per temperature of a Med
        /// (the Med, Andris and Power Russis plants).
        /// </summary>
        private void _AddMedData(string gatewayId, eMedPlantMode mode, decimal requestedTemperature, eWheMarket market) {
            // Med-family plants are always written as on, with the processed requested temperature
            // equal to the requested one.
            Database._.MedPlantData.AddOrUpdate(new MedPlantData {
                GatewayId = gatewayId,
                On = true,
                Mode = mode,
                RequestedTemperature = requestedTemperature,
                ProcessedRequestedTemperature = requestedTemperature,
                WaterTemperature = k_waterTemperature
            });
            Database._.TimeProgs.AddOrUpdate(new TimeProg { GatewayId = gatewayId, WeeklyPlan = _TemperaturesWeeklyPlan() });
            _AddFuncStepItems(gatewayId);

            // The market is stored as its integer value. The tuple's declared decimal type
            // converts it implicitly.
            _AddSettings(gatewayId,
                (ePlantSettingId.MedAntilegionellaOnOff, 1m),
                (ePlantSettingId.MedHeatingRate, 12m),
                (ePlantSettingId.MedMaxSetpointTemperature, 70m),
                (ePlantSettingId.MedMaxSetpointTemperatureMin, 40m),
                (ePlantSettingId.MedMaxSetpointTemperatureMax, 75m),
                (ePlantSettingId.WheMarket, (int) market));
        }

        /// <summary>
        /// Adds the showers the tank gives at each water temperature (what the Whe calculator reads).
        /// </summary>
        private void _AddFuncStepItems(string gatewayId) {
            // Four points, from 1 shower at 40 °C to 4 showers at 70 °C. X = 30 + 10 × showers, so
            // 2 showers give 50 and 3 give 60.
            for (var showers = 1; showers <= 4; showers++) {
                Database._.FuncStepItems.AddOrUpdate(new FuncStepItem {
                    GatewayId = gatewayId,
                    Type = eFuncStepType.TemperatureVsShowers,
                    X = 30m + 10m * showers,
                    Y = showers
                });
            }
        }

        /// <summary>
        /// Writes one PlantSetting row per (Id, Value) pair for the gateway. A call with no pairs
        /// writes nothing.
        /// </summary>
        private void _AddSettings(string gatewayId, params (ePlantSettingId Id, decimal Value)[] settings) {
            foreach (var setting in settings)
                Database._.PlantSettings.AddOrUpdate(new PlantSetting { GatewayId = gatewayId, SettingId = setting.Id, Value = setting.Value });
        }

        /// <summary>
        /// Showers in the morning and in the evening, later at the weekend.
        /// </summary>
        private static WeeklyPlan _ShowersWeeklyPlan() {
            var result = new WeeklyPlan();
            // Enum.GetValues gives all seven days, so every day of the plan gets entries.
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek))) {
                var weekend = day == DayOfWeek.Saturday || day == DayOfWeek.Sunday;
                // Weekdays get 2 showers at 06:30 and 3 at 19:30. Weekends get 3 at 09:00 and 2 at
                // 20:00. Every day totals 5 showers.
                result[day].AddShowers(weekend ? new TimeSpan(9, 0, 0) : new TimeSpan(6, 30, 0), weekend ? 3 : 2);
                result[day].AddShowers(weekend ? new TimeSpan(20, 0, 0) : new TimeSpan(19, 30, 0), weekend ? 2 : 3);
            }
            return result;
        }

        /// <summary>
        /// Hot water in the morning and in the evening, at a set temperature.
        /// </summary>
        private static WeeklyPlan _TemperaturesWeeklyPlan() {
            var result = new WeeklyPlan();
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek))) {
                // Unlike the showers plan, weekends are no different: every day has 2 showers at
                // 55 °C at 06:30 and 3 at 65 °C at 19:00.
                result[day].Add(new ScheduledShowers { TimeOfDay = new TimeSpan(6, 30, 0), Quantity = 2, Temperature = 55m });
                result[day].Add(new ScheduledShowers { TimeOfDay = new TimeSpan(19, 0, 0), Quantity = 3, Temperature = 65m });
            }
            return result;
        }

        #endregion
    }
}
