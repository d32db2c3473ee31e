/*
 * Exercises the time programmes and their JSON form through the converter that TestContainer
 * resolves once and every JSON test shares. The JSON tests check generated key names, round trips,
 * skipping of unknown cloud properties, and the difference between an empty and a null list. The
 * Slp tests trace how day slices keep covering the whole day, how equal days are grouped when a
 * week is packed, where a slice ends, and how periods that cross midnight are joined. The Velis
 * test does the same grouping and next-shower lookup for shower counts per day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrineNex.Common.Communications.Models.Remote.TimeProg;
using BrineNex.Common.Communications.Models.Velis;
using BrineNex.Common.TimeProg;
using JsonGen;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using UtilsLite.Serialization;
using Xunit;

using Velis = QuanoLin.Common.TimeProg;

namespace QuanoLin.Tests
{
    /// <summary>Parts 001 and 012: the time programmes and the JSON converter over the JsonGen registries.</summary>
    public class TimeProgAndJsonTests
    {
        // the converter as MyApplication registers it, over the JsonGen registries it fills (TestContainer)
        private static readonly IJsonConverter ms_json = TestContainer.Resolve<IJsonConverter>();

        private static TimeSpan H(double hours) => TimeSpan.FromHours(hours);

        /// <summary>
        /// Renders a day as "from-to:temperatureId" in hours with invariant formatting, so a
        /// quarter hour prints as 8.25 in every culture; a day left untouched reads "0-24:0".
        /// </summary>
        private static string Describe(DailyPlan plan) =>
            string.Join(" ", plan.Slices.Select(s => FormattableString.Invariant($"{s.LowerBound.TotalHours}-{s.RoundedUpperBound.TotalHours}:{s.TemperatureId}")));

        #region JSON

        [Fact]
        public void PlantDataAndPackedWeeklyPlan_GoThroughJsonConvImpl_AndComeBackTheSame()
        {
            var plantData = new PlantDataDTO { GatewayId = "GW1", On = true, Mode = 2, WaterTemperature = 52.5m, TimeP1 = H(6.5), ShowersP1 = 3 };
            var plan = new PackedWeeklyPlanDTO
            {
                DailyPlans = new List<PackedDailyPlanDTO>
                {
                    new PackedDailyPlanDTO
                    {
                        Days = new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Friday },
                        Slices = new List<PackedDaySliceDTO> { new PackedDaySliceDTO { FromMinute = 0, TemperatureId = 0 }, new PackedDaySliceDTO { FromMinute = 360, TemperatureId = 1 } },
                    },
                },
                AllowedTemperatureIds = new List<int> { 0, 1 },
                DefaultTemperatureId = 0,
                BaseTemp = 40m,
                Tick = 0.5m,
                PilotExtras = new PilotExtrasDTO { ComfortTemp = 55m, ProgType = PilotExtrasDTO.eProgType.ComfortOff },
            };

            // Fails early if the JsonGen registries have no generated serializer or parser for
            // these DTOs, before any conversion is attempted.
            Assert.True(JsonSerializerRegistry.Serializer.CanSerialize(typeof(PackedWeeklyPlanDTO)) && JsonParserRegistry.Parser.CanParse<PlantDataDTO>());
            var plantJson = ms_json.ToJsonString(plantData);
            var planJson = ms_json.ToJsonString(plan);
            // The generated writer uses short keys, "gw" for GatewayId and "from" for FromMinute;
            // 360 minutes is 06:00.
            Assert.Contains("\"gw\":\"GW1\"", plantJson);
            Assert.Contains("\"from\":360", planJson);

            var plantBack = ms_json.FromJsonString<PlantDataDTO>(plantJson);
            // Comparing tuples checks every scalar at once, including the decimal 52.5 and the 6.5
            // hour TimeSpan.
            Assert.Equal(("GW1", true, 2, 52.5m, H(6.5), 3),
                (plantBack.GatewayId, plantBack.On, plantBack.Mode, plantBack.WaterTemperature, plantBack.TimeP1, plantBack.ShowersP1));
            var planBack = ms_json.FromJsonString<PackedWeeklyPlanDTO>(planJson);
            var daily = Assert.Single(planBack.DailyPlans);
            Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Friday }, daily.Days);
            Assert.Equal(new[] { (0, 0), (360, 1) }, daily.Slices.Select(s => (s.FromMinute, s.TemperatureId)));
            // ComfortTemp is read through Value, so it must come back non-null for this assertion
            // to pass.
            Assert.Equal((40m, 0.5m, 55m, PilotExtrasDTO.eProgType.ComfortOff),
                (planBack.BaseTemp, planBack.Tick, planBack.PilotExtras.ComfortTemp.Value, planBack.PilotExtras.ProgType));
        }

        [Fact]
        public void AnUnknownPropertyOfTheCloud_IsSkippedWhole_WhatFollowsItIsRead()
        {
            // The skipped "later" object holds its own "on":false and a nested "gw":"X"; if it
            // were not skipped whole, those would overwrite the outer values, and the trailing
            // "on":true would not be reached.
            var plantData = ms_json.FromJsonString<PlantDataDTO>("{\"gw\":\"GW1\",\"later\":{\"on\":false,\"list\":[{\"gw\":\"X\"}]},\"on\":true}");

            Assert.Equal(("GW1", true), (plantData.GatewayId, plantData.On));
        }

        [Fact]
        public void AnEmptyJsonArray_IsAnEmptyList_AndNullStaysNull()
        {
            // a plant with no week programme, as the cloud sends it
            Assert.Empty(ms_json.FromJsonString<PackedWeeklyPlanDTO>("{\"plans\":[]}").DailyPlans);
            // "plans" is the key of DailyPlans; an explicit null must not be replaced by an empty
            // list.
            Assert.Null(ms_json.FromJsonString<PackedWeeklyPlanDTO>("{\"plans\":null}").DailyPlans);
        }

        [Fact]
        public void SlpWeeklyPlan_StoredAsJson_ComesBackEqual()
        {
            // The night scenario starts with comfort (temperature 1) from 22:00 to 06:00 on every
            // day.
            var plan = SlpStandardScenarioFactory.CreateNight();
            plan.MaxDailySwitches = 6;
            // Adding comfort from 12:00 to 14:00 splits Sunday's reduced period in two, giving the
            // five slices checked below.
            plan[DayOfWeek.Sunday].Add(new DaySlice(H(12), H(14), 1));
            var converter = new SlpWeeklyPlanJsonConverter(ms_json);

            var back = converter.FromJsonString(converter.ToJsonString(plan));

            Assert.Equal(plan, back);
            Assert.Equal("0-6:1 6-12:0 12-14:1 14-22:0 22-24:1", Describe(back[DayOfWeek.Sunday]));
        }

        #endregion

        #region Slp time programme rules

        [Fact]
        public void DaySlices_AlwaysCoverTheDay_WhenAddedMovedAndRemoved()
        {
            // A new day is one slice covering 0 to 24 hours with the given default temperature.
            var day = new DailyPlan(0);
            Assert.Equal("0-24:0", Describe(day));

            day.Add(new DaySlice(H(6), H(8), 1));
            day.Add(new DaySlice(H(7), H(10), 1));   // overlaps: merged
            day.Add(new DaySlice(H(18), H(24), 1));
            Assert.Equal("0-6:0 6-10:1 10-18:0 18-24:1", Describe(day));

            // Slice 1 is 6-10; moving its end to 19 takes in all of 10-18:0 and touches 18-24:1,
            // so the two comfort slices merge into 6-24.
            day.Slices[1].MoveUpperBound(H(19));      // swallows the reduced slice, joins the evening one
            Assert.Equal("0-6:0 6-24:1", Describe(day));
            day.Slices[1].MoveLowerBound(H(9));
            Assert.Equal("0-9:0 9-24:1", Describe(day));
            // This leaves 0-9:0 9-12:1 12-13:0 13-24:1; removing slice 1 (9-12) hands its time to
            // the reduced neighbours, which merge into 0-13:0.
            day.Add(new DaySlice(H(12), H(13), 0));   // splits the comfort slice
            day.Slices[1].Remove();
            Assert.Equal("0-13:0 13-24:1", Describe(day));
        }

        [Fact]
        public void Packing_GroupsEqualDays_AndUnpackingKeepsSlicesAndPlanData()
        {
            // Three allowed temperature ids, default id 0, base temperature 40 and tick 0.5 are
            // plan data that must survive packing.
            var plan = new WeeklyPlan(new[] { 0, 1, 2 }, 0, 40m, 0.5m) { MaxDailySwitches = 4, IsExtended = true };
            plan[DayOfWeek.Monday].Add(new DaySlice(H(6), H(8.25), 2));
            plan[DayOfWeek.Tuesday] = plan[DayOfWeek.Monday];
            plan[DayOfWeek.Sunday].Add(new DaySlice(H(22), H(24), 1));

            // Monday and Tuesday hold the same slices, Sunday differs, and Wednesday to Saturday
            // keep the untouched default day, so packing yields three groups.
            var packed = PackedWeeklyPlan.FromWeeklyPlan(plan);
            var back = packed.ToWeeklyPlan();

            Assert.Equal(3, packed.DailyPlans.Count);
            Assert.Contains(packed.DailyPlans, p => p.Days.SequenceEqual(new[] { DayOfWeek.Monday, DayOfWeek.Tuesday }));
            Assert.Equal(plan, back);
            Assert.Equal(plan.GetHashCode(), back.GetHashCode());
            Assert.Equal("0-6:0 6-8.25:2 8.25-24:0", Describe(back[DayOfWeek.Tuesday]));
            // Mode comes back as Temperatures after unpacking.
            Assert.Equal(eTimeProgMode.Temperatures, back.Mode);
        }

        [Fact]
        public void Timebar_SeesASliceAsClosedUpToAMillisecondBeforeItsEnd()
        {
            var slice = new DaySlice(H(0), H(3), 1);
            // The timebar draws a three-hour segment as a range that ends one millisecond before
            // its nominal end.
            var firstSegment = new UtilsLite.Range<TimeSpan>(H(0), H(3) - TimeSpan.FromMilliseconds(1));
            var secondSegment = new UtilsLite.Range<TimeSpan>(H(3), H(6) - TimeSpan.FromMilliseconds(1));

            Assert.True(slice.Contains(firstSegment));
            // The slice ends at 3 hours and the next segment starts exactly there; Overlaps must
            // treat that shared bound as no overlap.
            Assert.False(slice.Overlaps(secondSegment));
            Assert.Equal(H(3), slice.Duration);
        }

        [Fact]
        public void NextSlices_JoinAPeriodAcrossMidnight()
        {
            var plan = SlpStandardScenarioFactory.CreateNight();   // comfort 22:00-06:00 every day
            var mondayNoon = new DateTime(2026, 12, 7, 12, 0, 0);

            // NextSlicesFromNowOn returns tuples of start, duration and temperature id.
            var next = plan.NextSlicesFromNowOn(mondayNoon).ToArray();

            // From noon the next change is 22:00; comfort then runs across midnight to 06:00, one
            // 8 hour period rather than two pieces.
            Assert.Equal(Tuple.Create(mondayNoon.Date.AddHours(22), H(8), 1), next[0]);
            // 30 hours after the day's midnight is 06:00 the next day; reduced lasts 16 hours,
            // until 22:00.
            Assert.Equal(Tuple.Create(mondayNoon.Date.AddHours(30), H(16), 0), next[1]);
            // The test expects 14 periods, two for each of seven days.
            Assert.Equal(14, next.Length);
        }

        #endregion

        #region Velis shower programme rules

        [Fact]
        public void ShowerSchedule_IsKeptPerDay_PackedByEqualDays_AndFindsTheNextShowers()
        {
            var plan = new Velis.WeeklyPlan();
            plan[DayOfWeek.Monday].AddShowers(H(7), 2);
            plan[DayOfWeek.Tuesday].AddShowers(H(7), 2);
            plan[DayOfWeek.Sunday].AddShowers(H(9), 1);

            // Monday and Tuesday have two showers at 07:00, Sunday one at 09:00, and the other
            // four days are empty, so three groups.
            var packed = Velis.PackedWeeklyPlan.FromWeeklyPlan(plan);
            var back = packed.ToWeeklyPlan();

            Assert.Equal(3, packed.DailyPlans.Count);
            Assert.Equal(plan, back);
            Assert.Empty(back[DayOfWeek.Wednesday]);
            var mondayMorning = new DateTime(2026, 12, 7, 8, 0, 0);
            // At 08:00 Monday's 07:00 showers have passed, so the nearest are Tuesday's two at
            // 07:00.
            Assert.Equal(Tuple.Create(mondayMorning.Date.AddDays(1).AddHours(7), 2), back.NearestShowers(mondayMorning));
        }

        #endregion
    }
}
