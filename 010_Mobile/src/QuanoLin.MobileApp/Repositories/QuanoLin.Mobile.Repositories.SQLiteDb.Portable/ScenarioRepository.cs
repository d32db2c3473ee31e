/*
 * Keeps user-defined scenarios in SQLite and also serves two built-in presets that are built in
 * memory by StandardScenariosFactory and never read from the database. Lookups by name go to the
 * factory for the two preset names and to the base repository for any other name. Matching merges
 * presets and stored scenarios, keeps those whose Hash equals the given plan's GetHashCode, and
 * then confirms with full WeeklyPlan equality. _OnBeforeSaving is where a record's Hash is set
 * from its plan.
 */
namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using QuanoLin.Common.TimeProg;
    using Entities;
    using Entities.Repos;
    using Infrastructure;
    using UtilsLite;
    using UtilsLite.Diagnostics;

    #endregion

    class ScenarioRepository : RepositoryBase<Scenario, DbRecords.ScenarioRecord>, IScenarioRepository
    {
        private readonly StandardScenariosFactory m_standardScenariosFactory = new StandardScenariosFactory();

        internal ScenarioRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock)
            :base(database, sqlObjMapper, clock)
        { }

        protected override void _OnBeforeSaving(DbRecords.ScenarioRecord record, Scenario entity)
        {
            // The stored hash lets Matching discard most candidates cheaply before the full plan
            // comparison.
            record.Hash = entity.WeeklyPlan.GetHashCode();
        }

        public bool Remove(string name)
        {
            // Only Name is set on the Scenario passed to the base Remove.
            var s = new Scenario() {Name = name};
            return Remove(s);
        }

        public Scenario TryGet(string name)
        {
            Check.That<PreCondition>().WithId("150311105630").IsNotNullOrEmpty(name);

            // Preset names are answered from a freshly built preset list and never reach the
            // database.
            if (name == "__Preset1__" || name == "__Preset2__")
                return this.Standard().FirstOrDefault(x => x.Name == name);

            return base.TryGet(name);
        }
        public Scenario Get(string name)
        {
            Check.That<PreCondition>().WithId("150311105731").IsNotNullOrEmpty(name);
           
            // First cannot fail here, because Create always contains both preset names.
            if (name == "__Preset1__" || name == "__Preset2__")
                return this.Standard().First(x => x.Name == name);

            return base.Get(name);
        }

        public IList<Scenario> Standard()
        {
            // A new list and new preset instances are built on every call, so changes made to a
            // returned preset are not kept.
            return m_standardScenariosFactory.Create();
        }

        public IList<Scenario> UserDefined()
        {
           lock (m_database)
           {
                // Only rows flagged UserDefined are returned. The query is materialised while the
                // lock is held.
                var records = m_database.Connection.Query<DbRecords.ScenarioRecord>()
                    .Where(rec => rec.UserDefined)
                    .ToArray();

                return records
                    .Select(z => m_sqlObjMapper.Map(z, new Scenario()))
                    .ToArray();
            }
        }

        public IList<Scenario> Matching(WeeklyPlan weeklyPlan)
        {
            Check.That<PreCondition>().WithId("150309124553").IsNotNull(weeklyPlan);
            var hash = weeklyPlan.GetHashCode();
            // Equal hashes alone do not prove equal plans, so Equals makes the final decision.
            return
                Standard().Concat(this.UserDefined())
                .Where(rec => rec.Hash == hash)
                .Where(s => s.WeeklyPlan.Equals(weeklyPlan))
                .ToArray();
        }
    }

    public class StandardScenariosFactory
    {
        public IList<Scenario> Create()
        {
            // Preset1 calls AddShowers(07:00, 2) for every DayOfWeek value that EnumHelper yields.
            // Preset2 calls AddShowers at 06:00 and at 16:00, each with 2, on every day.
            var l = new List<Scenario>(2);

            var plan1 = new WeeklyPlan();
            foreach (var day in EnumHelper<DayOfWeek>.Values)
                plan1[day].AddShowers(TimeSpan.FromHours(7), 2);
            l.Add(new Scenario() {Name = "__Preset1__", WeeklyPlan = plan1});

            var plan2 = new WeeklyPlan();
            foreach (var day in EnumHelper<DayOfWeek>.Values)
            {
                plan2[day].AddShowers(TimeSpan.FromHours(6), 2);
                plan2[day].AddShowers(TimeSpan.FromHours(16), 2);
            }
            l.Add(new Scenario() {Name = "__Preset2__", WeeklyPlan = plan2});
            return l;
        }
    }
}
