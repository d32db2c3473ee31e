/*
 * Rebuilds the demo plant data: Run wipes every stored plant and adds a brand-specific set inside
 * one database transaction, committing only after all additions return. Dependencies come in
 * through Injectable fields and are read through their _ member when used. _CreateConsKwhSequences
 * lazily yields four consumption sequences (months, weeks, days, hours) whose length and start
 * scale with a fill fraction, and _RoundHours aligns the hourly start to an even hour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Entities;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using static QuanoLin.Mobile.Entities.eSequencePeriod;

namespace QuanoLin.Mobile.Demo {
    /// <summary>
    /// This class creates demo entities.
    /// </summary>
    public partial class DemoBootstrapper : IDemoBootstrapper {
        public readonly Injectable<QuanoLin.Mobile.Entities.Repos.IDatabase> Database = new Injectable<QuanoLin.Mobile.Entities.Repos.IDatabase>();
        public readonly Injectable<WaterTemperatureProbeDemo> Probe = new Injectable<WaterTemperatureProbeDemo>();
        public readonly Injectable<UtilsLite.IClock> Clock = new Injectable<UtilsLite.IClock>();
        public readonly Injectable<IDemoEnvironment> DemoEnvironment = new Injectable<IDemoEnvironment>();
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();
		public readonly Injectable<QuanoLin.Mobile.Core.Configuration.IAppSettings> AppSettings = new Injectable<Core.Configuration.IAppSettings>();   

        public virtual void Run() {
            using (var t = Database._.BeginTransaction()) {
                // The predicate matches every row, so each run starts from an empty plant set
                // rather than merging with earlier demo data.
                Database._.Plants.RemoveWhere(x => true);

                switch (AppSettings._.Brand) {
                    case eBrand.Velis:
                        _AddVelisPlant();
                        _AddVelisWifiPlant();
                        _AddPowerRussisPlant();
                        _AddMedPlant();
                        _AddAndris2TopWifiPlant();
                        // Under the Velis brand this plant is added only when the experimental app
                        // option is set; the Andris2Lux brand gets it alone.
                        if (AppState._.AppOptions.Experimental) _AddAndris2LuxWiFiPlant();
                        _AddSlpPlant();
                        _AddSuperEffPlant();
                        break;
                    case eBrand.Andris2Lux:
                        _AddAndris2LuxWiFiPlant();
                        break;
                    default:
                        // Any other brand throws here, before Commit, so neither the removal nor
                        // any addition is committed.
                        throw new ArgumentOutOfRangeException();
                }
                t.Commit();
            }
        }

        /// <summary>
        /// Create consumption sequences (Kwh).
        /// </summary>
        protected IEnumerable<Sequence> _CreateConsKwhSequences(double fillPercentage, string gatewayId) {
            // Because this method is an iterator, the check runs when enumeration starts, not when
            // the method is called; fillPercentage must lie in 0..1.
            Check.That<PreCondition>().WithId("150113153415").IsTrue(fillPercentage >= 0 && fillPercentage <= 1);

            // Counts are truncated: with 0.5 this yields the values 1..6 and starts six months
            // before today's date; with 0 the array is empty.
            yield return new Sequence {
                Period = Months,
                YValues = Enumerable.Range(1, (int) (12 * fillPercentage)).Select(x => (decimal) x).ToArray(),
                FirstXValue = Clock._.Now.Date.AddMonths(-(int) (12 * fillPercentage)),
                Kind = eSequenceKind.Consumption,
                GatewayId = gatewayId
            };

            // With 0.5, 15*0.5=7.5 truncates to 7 values, and the start is 30*0.5=15 days back.
            yield return new Sequence {
                Period = Weeks,
                YValues = Enumerable.Range(1, (int) (15 * fillPercentage)).Select(x => (decimal) x).ToArray(),
                FirstXValue = Clock._.Now.Date.AddDays(-(int) (30 * fillPercentage)),
                Kind = eSequenceKind.Consumption,
                GatewayId = gatewayId
            };

            yield return new Sequence {
                Period = Days,
                YValues = Enumerable.Range(1, (int) (7 * fillPercentage)).Select(x => (decimal) x).ToArray(),
                FirstXValue = Clock._.Now.Date.AddDays(-(int) (7 * fillPercentage)),
                Kind = eSequenceKind.Consumption,
                GatewayId = gatewayId
            };

            // The start is the current time rounded to an even hour, then moved back by the same
            // count in days; for example, 0.5 gives 6 values starting 6 days earlier.
            yield return new Sequence {
                Period = Hours,
                YValues = Enumerable.Range(1, (int) (12 * fillPercentage)).Select(x => (decimal) x).ToArray(),
                FirstXValue = _RoundHours(Clock._.Now).AddDays(-(int) (12 * fillPercentage)),
                Kind = eSequenceKind.Consumption,
                GatewayId = gatewayId
            };
        }

        /// <summary>
        /// Returns the specified local time rounded to the hour, moved back to an even hour if needed.
        /// </summary>
        private static DateTime _RoundHours(DateTime localTime) {
            var res = localTime.RoundToHours();
            // Odd hours step back one hour, so 15:00 becomes 14:00 while 16:00 stays.
            if (res.TimeOfDay.Hours%2 != 0) res = res.AddHours(-1);
            return res;
        }
    }
}
