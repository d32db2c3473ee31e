/*
 * Supplies the user-facing texts that the Wi-Fi configuration code needs. Most properties look up
 * an Android string resource through the application context captured at construction. A few
 * return fixed text instead: the WEP, WPA and WPA2 labels use eWiFiAuth member names, and the
 * mixed WPA/WPA2 and shared WEP labels are literals, so these are not translated.
 */
namespace QuanoLin.Mobile.Infrastructure
{
    using Android.App;

    using BrineNex.Mobile.WiFiConfiguration;

    public class WiFiConfigTextProvider : IWiFiConfigTextProvider
    {
        public WiFiConfigTextProvider()
        {
            // Uses the application context rather than an activity, so the provider holds no
            // activity and can be created without one.
            m_context = Application.Context;
        }

        public string ServerError
        {
            get
            {
                // Each resource-backed getter looks up its string on every read instead of caching
                // it.
                return m_context.Resources.GetString(Resource.String.ServerError);
            }
        }

        public string AccessPointNotFound
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.AccessPointNotFound);
            }
        }

        public string CannotRetrieveWiFiConfigFromGateway
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.CannotRetrieveWiFiConfigFromGateway);
            }
        }

        public string WiFiNetworkNameIsMandatory
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.WiFiNetworkNameIsMandatory);
            }
        }

        public string WiFiNetworkNameIsTooLong
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.WiFiNetworkNameIsTooLong);
            }
        }

        public string WiFiPasswordIsInvalid
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.WiFiPasswordIsInvalid);
            }
        }

        public string WiFiPasswordIsMandatory
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.WiFiPasswordIsMandatory);
            }
        }

        public string IpAddressIsMandatory
        {
            get
            {
                // Reads the same resource as AddressIsMandatory, so both properties show the same
                // text.
                return m_context.Resources.GetString(Resource.String.AddressIsMandatory);
            }
        }

        public string IpAddressIsInvalid
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.IpAddressIsInvalid);
            }
        }

        public string NetworkMaskIsMandatory
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.NetworkMaskIsMandatory);
            }
        }

        public string NetworkMaskIsInvalid
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.NetworkMaskIsInvalid);
            }
        }

        public string GatewayIsMandatory
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.GatewayIsMandatory);
            }
        }

        public string GatewayIsInvalid
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.GatewayIsInvalid);
            }
        }

        public string DnsIsMandatory
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.DnsIsMandatory);
            }
        }

        public string DnsIsInvalid
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.DnsIsInvalid);
            }
        }

        public string WiFiPasswordMustBeAtLeastEightCharacters
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.WiFiPasswordMustBeAtLeastEightCharacters);
            }
        }

        public string GatewaySerialIsInvalid
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.GatewaySerialIsInvalid);
            }
        }

        public string CountryIsMandatory
        {
            get
            {
                // The resource is named CountryNameIsMandatory, not CountryIsMandatory; edit that
                // resource to change this text.
                return m_context.Resources.GetString(Resource.String.CountryNameIsMandatory);
            }
        }

        public string Admin1IsMandatory
        {
            get
            {
                // The resource name adds "Name" (Admin1NameIsMandatory) compared with the property
                // name.
                return m_context.Resources.GetString(Resource.String.Admin1NameIsMandatory);
            }
        }

        public string Admin2IsMandatory
        {
            get
            {
                // The resource name adds "Name" (Admin2NameIsMandatory) compared with the property
                // name.
                return m_context.Resources.GetString(Resource.String.Admin2NameIsMandatory);
            }
        }

        public string CityIsMandatory
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.CityIsMandatory);
            }
        }

        public string AddressIsMandatory
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.AddressIsMandatory);
            }
        }

        public string GatewayRegisteredSuccessfully
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.GatewayRegisteredSuccessfully);
            }
        }

        public string GatewayRegistrationFailed
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.GatewayRegistrationFailed);
            }
        }

        public string NicknameIsMandatory
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.NicknameIsMandatory);
            }
        }

        public string InternetUnreachableError
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.InternetUnreachableError);
            }
        }

        public string MulticastDnsServiceNotFound
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.MulticastDnsServiceNotFound);
            }
        }

        public string WiFiExternalAccessoryNotFound
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.WiFiExternalAccessoryNotFound);
            }
        }

        public string OpenWepAuth
        {
            get
            {
                // OpenWepAuth and OpenAuth both return the NotProtected text.
                return m_context.Resources.GetString(Resource.String.NotProtected);
            }
        }

        public string SharedKeyWepAuth
        {
            get
            {
                // Shared-key WEP shows the WEP resource, while WepSharedAuth below returns a fixed
                // English string.
                return m_context.Resources.GetString(Resource.String.WEP);
            }
        }

        public string OpenAuth
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.NotProtected);
            }
        }

        public string WepAuth
        {
            get
            {
                // Returns the enum member's name, so renaming AUTH_WEP changes the label shown to
                // users.
                return eWiFiAuth.AUTH_WEP.ToString();
            }
        }

        public string WpaAuth
        {
            get
            {
                // Shows the enum member's name as it stands, not a translated resource.
                return eWiFiAuth.AUTH_WPA.ToString();
            }
        }

        public string Wpa2Auth
        {
            get
            {
                // Shows the enum member's name as it stands, not a translated resource.
                return eWiFiAuth.AUTH_WPA2.ToString();
            }
        }

        public string MixedWpaWpa2Auth
        {
            get
            {
                // Fixed text with no resource behind it, so it is the same in every language.
                return "WPA/WPA2";
            }
        }

        public string WepSharedAuth
        {
            get
            {
                // Fixed English text, not taken from resources.
                return "WEP Shared";
            }
        }

        public string WiFiExternalAccessoryNotConfigured
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.WiFiExternalAccessoryNotConfigured);
            }
        }

        public string DisconnectedFromRemoteGwThermoAccessPoint
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.DisconnectedFromRemoteGwThermoAccessPoint);
            }
        }

        public string CountryNotSupported
        {
            get
            {
                return m_context.Resources.GetString(Resource.String.CountryNotSupported);
            }
        }

        public string InvalidLongitude
        {
            get
            {
                // Reads LongitudeIsInvalid; the resource and property names are in a different
                // word order.
                return m_context.Resources.GetString(Resource.String.LongitudeIsInvalid);
            }
        }

        public string InvalidLatitude
        {
            get
            {
                // Reads LatitudeIsInvalid; the resource and property names are in a different word
                // order.
                return m_context.Resources.GetString(Resource.String.LatitudeIsInvalid);
            }
        }

        /// <summary>
        /// The application context taken in the constructor, used by every property that reads a
        /// resource.
        /// </summary>
        private readonly Android.Content.Context m_context;
    }
}
