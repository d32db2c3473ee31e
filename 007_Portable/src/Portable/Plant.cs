/*
 * Stored gateway installation keyed by GatewayId, holding identity, owner, location, notification
 * flags, appliance type, cost settings and connection state. It also derives a local time from a
 * UTC offset, a minimum temperature from the appliance type and a display name.
 */
using System;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Entities
{
    public class Plant : IEntity, ICloneable
    {
        public void Validate()
        {
            // An empty or null GatewayId fails validation, since it is the primary key.
            Check.That<Invariant>().WithId("710201001707").IsNotNullOrEmpty(GatewayId);
        }

        object IEntity.PrimaryKey => GatewayId;

        public string GatewayId { get; set; }

        public string Name { get; set; }

        public string GatewaySerial { get; set; }

        public DateTime LastUpdate { get; set; }

        public string Owner { get; set; }

        public Location Location { get; set; }

        public bool NotifyOnErrors { get; set; }

        public bool NotifyOnReadyShowers { get; set; }

        public bool NotifyOnCondensateTankFull { get; set; }

        public int UtcOffset { get; set; }

        /// <summary>
        /// UtcOffset is in minutes: with UtcNow at 10:00, an offset of 120 gives 12:00 and an
        /// offset of -60 gives 09:00.
        /// </summary>
        public DateTime LocalTime(IClock clock)
        {
            Check.That<PreCondition>().WithId("150902124607").IsNotNull(clock);

            return clock.UtcNow.Add(TimeSpan.FromMinutes(UtcOffset));
        }

        public bool IsHpSystem { get; set; }

        public eWheType WheType { get; set; }

        public double? ElectricityCost { get; set; }
        
        public eCurrency Currency { get; set; }

        public int? WheModelType { get; set; }

        /// <summary>
        /// Every listed WheType returns 40. Any other type returns -1, as no minimum is defined for
        /// it here.
        /// </summary>
        public decimal GetMinTemperature()
        {
            switch (WheType)
            {
                case eWheType.SuperEfficient: return 40;
                case eWheType.Med:
                case eWheType.Andris:
                case eWheType.PowerRussis: return 40;
                default: return -1;       
            }
        }

        public bool IsOffline48H { get; set; }

        /// <summary>
        /// Copies every property; Location goes through CloneMe and the rest are assigned directly.
        /// </summary>
        public object Clone() => new Plant
        {
            GatewaySerial = GatewaySerial,
            GatewayId = GatewayId,
            IsHpSystem = IsHpSystem,
            LastUpdate = LastUpdate,
            Location = Location.CloneMe(),
            Name = Name,
            UtcOffset = UtcOffset,
            NotifyOnCondensateTankFull = NotifyOnCondensateTankFull,
            NotifyOnErrors = NotifyOnErrors,
            NotifyOnReadyShowers = NotifyOnReadyShowers,
            WheType = WheType,
            ElectricityCost = ElectricityCost,
            Currency = Currency,
            WheModelType = WheModelType,
            IsOffline48H = IsOffline48H,
            CommunicationState = CommunicationState,
            Owner = Owner,
        };

        public string NameOrDefault()
        {
            // Falls back to GatewaySerial, untrimmed, when Name is null or blank. Otherwise the
            // name is trimmed, so "  Home " gives "Home".
            return Name.IsNullOrBlank(trim: true) ? GatewaySerial : Name.Trim();
        }

        public eGwCommunicationState CommunicationState { get; set; }
    }
}
