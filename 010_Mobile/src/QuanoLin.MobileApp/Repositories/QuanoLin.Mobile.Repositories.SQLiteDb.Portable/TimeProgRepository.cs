/*
 * Stores one time program per gateway, using the gateway id as the lookup key for the generic
 * SQLite repository. Get and TryGet reject a null or empty id and then defer to the base class.
 * GetOrDefault falls back to a validated, unsaved program built from the given weekly plan or from
 * an empty one.
 */
namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    #region Using Directives

    using QuanoLin.Common.TimeProg;
    using Entities;
    using Entities.Repos;
    using Infrastructure;
    using UtilsLite;
    using UtilsLite.Diagnostics;

    #endregion

    class TimeProgRepository : RepositoryBase<TimeProg, DbRecords.TimeProgRecord>, ITimeProgRepository
    {
        internal TimeProgRepository(SqlDatabase database, ISqlObjMapper sqlObjMapper, IClock clock)
            : base(database, sqlObjMapper, clock)
        {
        }

        public void Remove(string gatewayId)
        {
            // Only GatewayId is set on the TimeProg passed to the base Remove.
            this.Remove(new TimeProg() { GatewayId = gatewayId });
        }

        public TimeProg TryGet(string gatewayId)
        {
            Check.That<PreCondition>().WithId("150311105646").IsNotNullOrEmpty(gatewayId);
            return base.TryGet(gatewayId);
        }

        public TimeProg Get(string gatewayId)
        {
            Check.That<PreCondition>().WithId("150311105708").IsNotNullOrEmpty(gatewayId);
            return base.Get(gatewayId);
        }

        public TimeProg GetOrDefault(string gatewayId, WeeklyPlan weeklyPlan = null)
        {
            // TryGet's precondition means a null or empty id fails here, before any default is
            // built.
            var timeProg = this.TryGet(gatewayId);
            if (timeProg != null)
                return timeProg;

            // The default program is not saved, so the caller must store it to persist it.
            weeklyPlan = weeklyPlan ?? new WeeklyPlan();
            timeProg = new TimeProg() {GatewayId = gatewayId, WeeklyPlan = weeklyPlan};
            timeProg.Validate();
            return timeProg;
        }
    }

}
