using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// The WiFi configuration of a gateway: read from it (with the networks it sees, their authentication
    /// and signal) and written back to it with the network chosen by the user.
    /// </summary>
    public class WiFiConfig
    {
        public class IpConfiguration
        {
            public IpAddress Address { get; set; }
            public IpAddress NetworkMask { get; set; }
            public IpAddress Gateway { get; set; }
            public IpAddress Dns { get; set; }
        }

        public WiFiConfig()
        {
            IpConfig = new IpConfiguration();
        }

        public WiFiCfgOption<string> Ssid { get; set; }
        public string Password { get; set; }
        public WiFiCfgOption<eWiFiDhcp> Dhcp { get; set; }
        public WiFiCfgOption<eWepAuth> WepAuth { get; set; }
        public IpConfiguration IpConfig { get; private set; }
        public string Key { get; set; }
        public string GatewaySerial { get; set; }
        public string GatewayMacAddress { get; set; }
        public string FamilyName { get; set; }

        /// <summary>The authentication of each network of <see cref="Ssid"/>'s options, in their order.</summary>
        public List<eWiFiAuth> AuthList { get; set; }

        /// <summary>The signal of each network of <see cref="Ssid"/>'s options, in their order.</summary>
        public List<double> RssiList { get; set; }

        /// <summary>The authentication of the network; WPA2 for a network the gateway does not see.</summary>
        public eWiFiAuth AuthFor(string ssid)
        {
            var index = Ssid == null ? -1 : Ssid.Options.IndexOf(ssid);
            if (index < 0 || AuthList == null || index >= AuthList.Count)
            {
                return eWiFiAuth.AUTH_WPA2;
            }
            return AuthList[index];
        }

        /// <summary>The SSID must be given; the password too unless the network is open; a static IP needs all its addresses.</summary>
        public bool IsValid()
        {
            if (Ssid == null || string.IsNullOrWhiteSpace(Ssid.Value) || Dhcp == null)
            {
                return false;
            }
            if (AuthFor(Ssid.Value) != eWiFiAuth.AUTH_OPEN && string.IsNullOrEmpty(Password))
            {
                return false;
            }
            if (Dhcp.Value == eWiFiDhcp.Static)
            {
                var addresses = new[] { IpConfig.Address, IpConfig.NetworkMask, IpConfig.Gateway, IpConfig.Dns };
                return addresses.All(x => x != null && x.IsValid);
            }
            return true;
        }

        /// <summary>The password as the gateway expects it: in hexadecimal when it writes the SSIDs so.</summary>
        public string EncodePasswordIfNeeded()
        {
            var password = Password ?? string.Empty;
            if (Ssid == null || !Ssid.IsHexEncoded)
            {
                return password;
            }
            return string.Concat(Encoding.UTF8.GetBytes(password).Select(x => x.ToString("X2")));
        }

        public WiFiConfig Clone()
        {
            var clone = (WiFiConfig)MemberwiseClone();
            clone.Ssid = Ssid?.Clone();
            clone.Dhcp = Dhcp?.Clone();
            clone.WepAuth = WepAuth?.Clone();
            clone.IpConfig = new IpConfiguration
            {
                Address = IpConfig.Address,
                NetworkMask = IpConfig.NetworkMask,
                Gateway = IpConfig.Gateway,
                Dns = IpConfig.Dns
            };
            clone.AuthList = AuthList?.ToList();
            clone.RssiList = RssiList?.ToList();
            return clone;
        }

        internal static string DecodeHex(string hex)
        {
            if (hex == null || hex.Length % 2 != 0)
            {
                return hex;
            }
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
