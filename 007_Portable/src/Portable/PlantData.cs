/*
 * Stored live readings of one plant, keyed by GatewayId: on and eco flags, shower counts, water
 * temperature, mode, state and timing values.
 */
using System;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Entities
{
    public class PlantData : IEntity, ICloneable
    {
        public void Validate()
        {
            // GatewayId must be non-empty, and State and Mode go through EnumHelper.Contains.
            // eVelisPlantState has Idle at 0, but eVelisPlantMode defines no member at 0, which is
            // the default value of Mode on a new instance.
            Check.That<Invariant>().WithId("710201001708").IsNotNullOrEmpty(GatewayId);

            Check.That<PreCondition>().WithId("710201001709").IsTrue(EnumHelper<eVelisPlantState>.Contains(State));
            Check.That<PreCondition>().WithId("710201001710").IsTrue(EnumHelper<eVelisPlantMode>.Contains(Mode));
        }

        object IEntity.PrimaryKey => GatewayId;

        /// <summary>
        /// Negative sentinel of -999 minutes that marks RemainingTime as undefined; compare against
        /// this field, not a literal.
        /// </summary>
        public static readonly TimeSpan UndefinedRemainingTime = TimeSpan.FromMinutes(-999);

        public string GatewayId { get; set; }

        public bool On { get; set; }

        public bool EcoActive { get; set; }

        public int AvailableShowers { get; set; }

        public int RequestedShowers { get; set; }

        public int MaxRequestableShowers { get; set; }

        public int MaxAvailableShowers { get; set; }

        public decimal WaterTemperature { get; set; }

        public eVelisPlantMode Mode { get; set; }

        public eVelisPlantState State { get; set; }

        public TimeSpan TimeP1 { get; set; }

        public int ShowersP1 { get; set; }

        public TimeSpan RemainingTime { get; set; }

        public DateTime LastUpdate { get; set; }

        public int ProcessedRequestedShowers { get; set; }

        /// <summary>
        /// Copies all fifteen properties. Each is a value type or a string, so the copy shares no
        /// mutable state.
        /// </summary>
        public PlantData Clone()
        {
            return new PlantData
            {
                AvailableShowers = AvailableShowers,
                Mode = Mode,
                ProcessedRequestedShowers = ProcessedRequestedShowers,
                State = State,
                EcoActive = EcoActive,
                RequestedShowers = RequestedShowers,
                On = On,
                GatewayId = GatewayId,
                LastUpdate = LastUpdate,
                MaxAvailableShowers = MaxAvailableShowers,
                MaxRequestableShowers = MaxRequestableShowers,
                RemainingTime = RemainingTime,
                ShowersP1 = ShowersP1,
                TimeP1 = TimeP1,
                WaterTemperature = WaterTemperature
            };
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
