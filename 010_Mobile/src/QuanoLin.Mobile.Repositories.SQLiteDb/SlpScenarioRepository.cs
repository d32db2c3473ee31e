/*
 * Stores user-defined slp scenarios and adds two built-in ones, "__Daily__" and "__Night__". The
 * built-ins are produced on demand by factories and are never read from the table. Get and TryGet
 * resolve the built-in names first, so a stored scenario with either name is not returned by them.
 * On save, each record gets the weekly plan's deep hash. Matching uses that stored hash to narrow
 * the SQL query before a full Equals comparison. Matching first compares a plan against the
 * built-ins with a shallow hash and ShallowEquals.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using BrineNex.Common.TimeProg;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;


namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    internal class SlpScenarioRepository : RepositoryBase<QuanoLin.Mobile.Entities.SlpScenario, QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SlpScenarioRecord>, QuanoLin.Mobile.Entities.Repos.ISlpScenarioRepository, QuanoLin.Mobile.Entities.Repos.IRepository<QuanoLin.Mobile.Entities.SlpScenario>
    {
        /// <summary>
        /// Maps a built-in scenario name to the factory that builds its plan. The lookup uses the
        /// default ordinal, case-sensitive string comparer.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, System.Func<BrineNex.Common.TimeProg.WeeklyPlan>> m_standardFactories = new System.Collections.Generic.Dictionary<string, System.Func<BrineNex.Common.TimeProg.WeeklyPlan>>();

        internal SlpScenarioRepository(SqlDatabase database, QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure.ISqlObjMapper objMapper, UtilsLite.IClock clock) : base(database, objMapper, clock)
        {
            m_standardFactories.Add("__Daily__", BrineNex.Common.TimeProg.SlpStandardScenarioFactory.CreateDaily);
            m_standardFactories.Add("__Night__", BrineNex.Common.TimeProg.SlpStandardScenarioFactory.CreateNight);
        }

        /// <summary>
        /// Storing the deep hash is what lets the last stage of Matching filter records by Hash
        /// inside the query. Without it, the equality check in that stage would receive no
        /// candidates.
        /// </summary>
        protected override void _OnBeforeSaving(QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SlpScenarioRecord record, QuanoLin.Mobile.Entities.SlpScenario entity)
        {
            // ReSharper disable once PossibleNullReferenceException
            record.Hash = entity.WeeklyPlan.GetHashCode();
        }

        public bool Remove(string name)
        {
            return Remove(new QuanoLin.Mobile.Entities.SlpScenario()
                { 
                    Name = name
                });
        }

        /// <summary>
        /// The name must be non-empty. A built-in name gets a new scenario with a freshly built
        /// plan on each call, with Hash set to the plan's deep hash.
        /// </summary>
        public QuanoLin.Mobile.Entities.SlpScenario TryGet(string name)
        {
            UtilsLite.Diagnostics.Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("181025113514").IsNotNullOrEmpty(name);
            if (m_standardFactories.ContainsKey(name))
            {
                var wp = m_standardFactories[name]();
                return new QuanoLin.Mobile.Entities.SlpScenario()
                    { 
                        Name = name,
                        WeeklyPlan = wp,
                        Hash = wp.GetHashCode()
                    };
            }
            return base.TryGet(name);
        }

        /// <summary>
        /// Same lookup as TryGet, but for names that are not built-in it defers to base.Get.
        /// </summary>
        public QuanoLin.Mobile.Entities.SlpScenario Get(string name)
        {
            UtilsLite.Diagnostics.Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("181025113551").IsNotNullOrEmpty(name);
            if (m_standardFactories.ContainsKey(name))
            {
                var wp = m_standardFactories[name]();
                return new QuanoLin.Mobile.Entities.SlpScenario()
                    { 
                        Name = name,
                        WeeklyPlan = wp,
                        Hash = wp.GetHashCode()
                    };
            }
            return base.Get(name);
        }

        /// <summary>
        /// Builds one scenario per factory, 2 with the current table. Here Hash is the shallow
        /// hash, which is the value the first two stages of Matching compare with.
        /// </summary>
        public System.Collections.Generic.IList<QuanoLin.Mobile.Entities.SlpScenario> Standard()
        {
            var result = new System.Collections.Generic.List<QuanoLin.Mobile.Entities.SlpScenario>(2);
            foreach (var pair in m_standardFactories)
            {
                var wp = pair.Value();
                result.Add(new QuanoLin.Mobile.Entities.SlpScenario()
                    { 
                        Name = pair.Key,
                        WeeklyPlan = wp,
                        Hash = wp.ShallowHashCode()
                    });
            }
            return result;
        }

        /// <summary>
        /// Returns only records flagged UserDefined, so the built-ins never appear here.
        /// </summary>
        public System.Collections.Generic.IList<QuanoLin.Mobile.Entities.SlpScenario> UserDefined()
        {
            lock (m_database)
            {
                var sepRangeProfiles = (from rec in m_database.Connection.Query<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SlpScenarioRecord>()
                    where rec.UserDefined
                    select rec).ToArray()
                    .Select(z => m_sqlObjMapper.Map<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SlpScenarioRecord, QuanoLin.Mobile.Entities.SlpScenario>(z, new QuanoLin.Mobile.Entities.SlpScenario())).ToArray();

                return sepRangeProfiles;
            }
        }

        /// <summary>
        /// Returns the scenarios whose plan equals weeklyPlan, trying three stages in order:
        /// normalized built-in match, plain built-in match, then stored user-defined scenarios. The
        /// null check runs before the try, so its failure is not caught below.
        /// </summary>
        public System.Collections.Generic.IList<QuanoLin.Mobile.Entities.SlpScenario> Matching(BrineNex.Common.TimeProg.WeeklyPlan weeklyPlan)
        {
            UtilsLite.Diagnostics.Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("150309124553").IsNotNull<BrineNex.Common.TimeProg.WeeklyPlan>(weeklyPlan);
            try
            {
                var standards = Standard();
                // Only TimePrograms plans go through normalization; other modes skip straight to
                // the plain comparison.
                if (weeklyPlan.Mode == BrineNex.Common.TimeProg.eTimeProgMode.TimePrograms)
                {
                    // The plan is cloned because the loop below clears and refills daily plans,
                    // which would otherwise alter the caller's plan.
                    var myWeeklyPlan = weeklyPlan.Clone();
                    // Collects the distinct temperature ids used by the daily plans returned for
                    // Monday, sorted ascending.
                    var temps = myWeeklyPlan.DailyPlans(System.DayOfWeek.Monday).Select(x => x.Value).SelectMany(x => x.Slices).Select(x => x.TemperatureId).Distinct().OrderBy(x => x).ToList();
                    foreach (var pair in myWeeklyPlan.DailyPlans(System.DayOfWeek.Monday))
                    {
                        var dplan = pair.Value;
                        // Replaces each slice's temperature id with its index in the sorted list.
                        // With ids {3, 7}, a slice on 3 becomes 0 and a slice on 7 becomes 1, so
                        // plans that differ only in which temperature ids they use compare equal.
                        var changedSlices = dplan.Slices.Select(x => x.ChangeTemperature(temps.IndexOf(x.TemperatureId))).ToArray();
                        dplan.Clear();
                        changedSlices.Each(x => dplan.Add(x));
                    }
                    // The hash check is a quick filter; ShallowEquals then confirms the match,
                    // since different plans can share a hash.
                    var hash = myWeeklyPlan.ShallowHashCode();
                    var res = from s in standards
                        where s.Hash == hash && s.WeeklyPlan.ShallowEquals(myWeeklyPlan)
                        select s;
                    if (res.Any()) return res.ToArray();
                }
                {
                    // Compares the unmodified plan with the built-ins, and is reached for any mode
                    // when the normalized check found nothing.
                    var hash = weeklyPlan.ShallowHashCode();
                    var res = from s in standards
                        where s.Hash == hash && s.WeeklyPlan.ShallowEquals(weeklyPlan)
                        select s;
                    if (res.Any()) return res.ToArray();
                }
                {
                    // fallback on deep eq comparison
                    var hash = weeklyPlan.GetHashCode();
                    lock (m_database)
                    {
                        // Stored records are prefiltered by the deep hash written in
                        // _OnBeforeSaving. Each candidate is mapped, then kept only if its plan
                        // Equals weeklyPlan, which drops hash collisions.
                        var sepRangeProfiles = (from rec in m_database.Connection.Query<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SlpScenarioRecord>()
                            where rec.Hash == hash && rec.UserDefined
                            select rec).ToArray()
                            .Select(z => m_sqlObjMapper.Map<QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SlpScenarioRecord, QuanoLin.Mobile.Entities.SlpScenario>(z, new QuanoLin.Mobile.Entities.SlpScenario()))
                            .Where(s => s.WeeklyPlan.Equals(weeklyPlan))
                            .ToArray();

                        return sepRangeProfiles;
                    }
                }
            }
            catch (UtilsLite.Diagnostics.DiagnosticException e)
            {
                // A DiagnosticException from any stage is handed to ExceptionManager, and the
                // caller gets the shared empty list instead of an exception.
                ExceptionManager.Manage(e);
                return UtilsLite.Collections.EmptyList<QuanoLin.Mobile.Entities.SlpScenario>.Instance;
            }
        }
    }
}
