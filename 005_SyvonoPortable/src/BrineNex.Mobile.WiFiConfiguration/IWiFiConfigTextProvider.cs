/*
 * Supplies the texts of the WiFi setup: error messages for failed steps and invalid input, the
 * success and failure of gateway registration, and the display names of the authentications. Each
 * is a read-only string, so the wording lives in the implementation.
 */
namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The texts the WiFi configuration shows (errors, names of the authentications).
    /// </summary>
    public interface IWiFiConfigTextProvider
    {
        string ServerError { get; }
        string AccessPointNotFound { get; }
        string CannotRetrieveWiFiConfigFromGateway { get; }
        /// <summary>
        /// Messages for fields the configuration step checks, such as an SSID, password or static
        /// address that is missing or malformed.
        /// </summary>
        string WiFiNetworkNameIsMandatory { get; }
        string WiFiNetworkNameIsTooLong { get; }
        string WiFiPasswordIsInvalid { get; }
        string WiFiPasswordIsMandatory { get; }
        string IpAddressIsMandatory { get; }
        string IpAddressIsInvalid { get; }
        string NetworkMaskIsMandatory { get; }
        string NetworkMaskIsInvalid { get; }
        string GatewayIsMandatory { get; }
        string GatewayIsInvalid { get; }
        string DnsIsMandatory { get; }
        string DnsIsInvalid { get; }
        string WiFiPasswordMustBeAtLeastEightCharacters { get; }
        string GatewaySerialIsInvalid { get; }
        string CountryIsMandatory { get; }
        string Admin1IsMandatory { get; }
        string Admin2IsMandatory { get; }
        string CityIsMandatory { get; }
        string AddressIsMandatory { get; }
        string GatewayRegisteredSuccessfully { get; }
        string GatewayRegistrationFailed { get; }
        string NicknameIsMandatory { get; }
        string InternetUnreachableError { get; }
        string MulticastDnsServiceNotFound { get; }
        string WiFiExternalAccessoryNotFound { get; }
        /// <summary>
        /// The configuration step labels its two WEP modes with these two texts.
        /// </summary>
        string OpenWepAuth { get; }
        string SharedKeyWepAuth { get; }
        /// <summary>
        /// OpenAuth through MixedWpaWpa2Auth label the five authentications the configuration step
        /// offers; the step lists them as WPA2, mixed, WPA, WEP, open, not in the order here.
        /// </summary>
        string OpenAuth { get; }
        string WepAuth { get; }
        string WpaAuth { get; }
        string Wpa2Auth { get; }
        string MixedWpaWpa2Auth { get; }
        string WepSharedAuth { get; }
        string WiFiExternalAccessoryNotConfigured { get; }
        string DisconnectedFromRemoteGwThermoAccessPoint { get; }
        string CountryNotSupported { get; }
        string InvalidLongitude { get; }
        string InvalidLatitude { get; }
    }
}
