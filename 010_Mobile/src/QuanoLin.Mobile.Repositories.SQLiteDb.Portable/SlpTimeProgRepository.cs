/*
 * Stores the time program of a gateway, keyed by gateway id. It can remove a gateway's entry by
 * passing a stub entity to the base Remove. When nothing is stored, it returns a freshly built
 * default instead of null.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using BrineNex.Common.TimeProg;
using UtilsLite;
using UtilsLite.Diagnostics;


namespace QuanoLin.Mobile.Repositories.SQLiteDb
{
    internal class SlpTimeProgRepository : RepositoryBase<QuanoLin.Mobile.Entities.SlpTimeProg, QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords.SlpTimeProgRecord>, QuanoLin.Mobile.Entities.Repos.ISlpTimeProgRepository, QuanoLin.Mobile.Entities.Repos.IRepository<QuanoLin.Mobile.Entities.SlpTimeProg>
    {
        internal SlpTimeProgRepository(SqlDatabase database, QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure.ISqlObjMapper objMapper, UtilsLite.IClock clock) : base(database, objMapper, clock)
        {
        }

        public void Remove(string gatewayId)
        {
            // Only GatewayId is set on the stub; no other field is filled in for the base Remove.
            Remove(new QuanoLin.Mobile.Entities.SlpTimeProg()
                { 
                    GatewayId = gatewayId
                });
        }

        /// <summary>
        /// Never returns null: a stored program is returned as is, otherwise a validated default
        /// with an empty weekly plan. That default is not saved by this method.
        /// </summary>
        public QuanoLin.Mobile.Entities.SlpTimeProg GetOrDefault(string gatewayId)
        {
            var res = TryGet(gatewayId);
            if (res != null) return res;

            res = new QuanoLin.Mobile.Entities.SlpTimeProg()
                { 
                    GatewayId = gatewayId,
                    WeeklyPlan = new BrineNex.Common.TimeProg.WeeklyPlan((System.Collections.Generic.IEnumerable<int>)null, 0, 0M, 0M)
                };
            // Validate runs only on the built default, not on a program read back through TryGet.
            res.Validate();
            return res;
        }
    }
}
