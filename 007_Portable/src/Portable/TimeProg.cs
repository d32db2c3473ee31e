/*
 * Stored weekly time program of one gateway, keyed by GatewayId.
 */
using System;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using QuanoLin.Common.TimeProg;

namespace QuanoLin.Mobile.Entities
{
    public class TimeProg : IEntity, ICloneable
    {
        public void Validate()
        {
            // GatewayId and WeeklyPlan are checked first; the plan's own rules are then checked by
            // its Validate.
            Check.That<Invariant>().WithId("710201001713").IsNotNullOrEmpty(GatewayId)
                .WithId("710201001714").IsNotNull(WeeklyPlan);

            WeeklyPlan.Validate();
        }

        object IEntity.PrimaryKey => GatewayId;

        public string GatewayId { get; set; }

        public DateTime LastUpdate { get; set; }

        public WeeklyPlan WeeklyPlan { get; set; }

        /// <summary>
        /// WeeklyPlan goes through its own Clone instead of being shared by reference. With a null
        /// WeeklyPlan, this call throws NullReferenceException.
        /// </summary>
        public TimeProg Clone()
        {
            return new TimeProg
            {
                LastUpdate = LastUpdate,
                GatewayId = GatewayId,
                WeeklyPlan = WeeklyPlan.Clone()
            };
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
