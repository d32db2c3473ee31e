/*
 * Describes one plant in the list the cloud returns for a user. It holds the gateway identity,
 * type, notification switches and nested settings, each under its DataMember key. Its "gw" key is
 * the same key the live-state records use for the gateway.
 */
using System.Runtime.Serialization;

namespace BrineNex.Common.Communications.Models.Velis
{
    /// <summary>
    /// A plant of the user as the cloud lists it.
    /// </summary>
    [DataContract]
    public class VelisPlantDTO
    {
        [DataMember(Name = "notifyOnErrors")]
        public bool NotifyOnErrors { get; set; }

        [DataMember(Name = "notifyOnReadyShowers")]
        public bool NotifyOnReadyShowers { get; set; }

        [DataMember(Name = "notifyOnCondensateTankFull")]
        public bool NotifyOnCondensateTankFull { get; set; }

        [DataMember(Name = "hpmpSys")]
        public bool IsHpSystem { get; set; }

        /// <summary>
        /// eWheTypeDTO has no member for zero, so a missing key gives the value 0, which is not any
        /// named water heater type.
        /// </summary>
        [DataMember(Name = "wheType")]
        public eWheTypeDTO WheType { get; set; }

        /// <summary>
        /// Nullable, unlike WheType, so it stays null when the key is absent.
        /// </summary>
        [DataMember(Name = "wheModelType")]
        public int? WheModelType { get; set; }

        [DataMember(Name = "gw")]
        public string GatewayId { get; set; }

        [DataMember(Name = "sn")]
        public string GatewaySerial { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// A nested object. It stays null when the frame omits the key, so readers must allow for
        /// that; the same holds for ConsumptionsSettings and GeofenceConfig.
        /// </summary>
        [DataMember(Name = "loc")]
        public LocationDTO Location { get; set; }

        [DataMember(Name = "sys")]
        public eGwSystemTypeDTO SystemType { get; set; }

        /// <summary>
        /// A plain int with no unit given here. An absent key reads as 0.
        /// </summary>
        [DataMember(Name = "utcOft")]
        public int UtcOffset { get; set; }

        [DataMember(Name = "lnk")]
        public eGwLinkTypeDTO LinkType { get; set; }

        [DataMember(Name = "weatherProvider")]
        public eWeatherProviderDTO WeatherProvider { get; set; }

        [DataMember(Name = "fwVer")]
        public string GatewayFwVersion { get; set; }

        [DataMember(Name = "tcByGuest")]
        public bool TeleControlledByGuest { get; set; }

        [DataMember(Name = "consumptionsSettings")]
        public ConsumptionsSettingsDTO ConsumptionsSettings { get; set; }

        [DataMember(Name = "geofenceConfig")]
        public GeofenceConfigDTO GeofenceConfig { get; set; }

        [DataMember(Name = "mqttApiVersion")]
        public int MqttApiVersion { get; set; }

        [DataMember(Name = "isOffline48H")]
        public bool IsOffline48H { get; set; }
    }
}
