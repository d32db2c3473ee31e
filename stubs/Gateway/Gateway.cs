// A stand-in for the gateway device that puts a water heater on the home WiFi: before it is set up it opens an access point
// of its own ("Remote GW Thermo <serial>") and serves, at its address on that network, its WiFi configuration with the
// networks it sees (apconfig.xml) and the page that sets the network it joins (firstset.cgi). It has no internet: on its
// network nothing else answers (so the phone's connectivity probe gets no answer there). Its state lives in gateway.json in
// its folder (serial, key, the networks it sees with their authentication and signal, and the settings it was given), read
// at its start and written when firstset.cgi sets it. See GatewayServer for how the phone's requests reach it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

namespace QuanoLin.Gateway
{
    /// <summary>A WiFi network the gateway sees: its name, authentication (0 open, 1 WEP, 2 WPA, 100 WPA2, 101 WPA/WPA2) and signal (dBm)</summary>
    public class GatewayNetwork
    {
        public string Ssid { get; set; }
        public int Auth { get; set; }
        public int Rssi { get; set; }
    }

    public class GatewayState
    {
        public string Serial { get; set; }
        public string Key { get; set; }
        public List<GatewayNetwork> Networks { get; set; } = new List<GatewayNetwork>();
        /// <summary>What firstset.cgi gave it last (SSID, PWD, Auth, Dhcp, IP...), by name; null until then</summary>
        public Dictionary<string, string> Settings { get; set; }
    }

    public class Gateway
    {
        private const string k_accessPointPrefix = "Remote GW Thermo ";
        // the gateway's address on its own network, and the name its network gives it (the addresses the app's settings name)
        private const string k_address = "192.168.1.1";
        private const string k_portalName = "captiveportal.net";

        private static readonly JsonSerializerOptions ms_fileOptions = new JsonSerializerOptions { WriteIndented = true };

        private readonly string m_file;
        private readonly GatewayState m_state;

        public Gateway(string folder)
        {
            m_file = Path.Combine(folder, "gateway.json");
            m_state = JsonSerializer.Deserialize<GatewayState>(File.ReadAllText(m_file), ms_fileOptions);
        }

        /// <summary>The name of the access point it opens</summary>
        public string AccessPoint => k_accessPointPrefix + m_state.Serial;

        /// <summary>
        /// The answer to a request that came over the WiFi network of that name: its pages when the request came over its access
        /// point to its address; null (no answer) otherwise, as it is not on the way of other networks and does not reach the internet
        /// </summary>
        public (int Status, string Body)? Answer(string wifiNetwork, Uri url)
        {
            if (wifiNetwork != AccessPoint || (url.Host != k_address && url.Host != k_portalName))
            {
                return null;
            }
            lock (m_state)
            {
                switch (url.AbsolutePath)
                {
                    case "/apconfig.xml":
                        return (200, _ApConfig());
                    case "/firstset.cgi":
                        return _FirstSet(HttpUtility.ParseQueryString(url.Query));
                    default:
                        return (404, "<html><body>Not found</body></html>");
                }
            }
        }

        /// <summary>Its WiFi configuration: the networks it sees (the one it was set to as the value), their authentication and signal, its key and serial</summary>
        private string _ApConfig()
        {
            var settings = m_state.Settings ?? new Dictionary<string, string>();
            var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<apconfig>\n");
            xml.Append("<param id=\"SSID\"><options>")
               .Append(string.Concat(m_state.Networks.Select(x => "<option value=\"" + WebUtility.HtmlEncode(x.Ssid) + "\"/>")))
               .Append("</options>").Append(_Value(settings.GetValueOrDefault("SSID"))).Append("</param>\n");
            xml.Append("<param id=\"Auth\">").Append(string.Concat(m_state.Networks.Select(x => _Value(x.Auth.ToString(CultureInfo.InvariantCulture))))).Append("</param>\n");
            xml.Append("<param id=\"Rssi\">").Append(string.Concat(m_state.Networks.Select(x => _Value(x.Rssi.ToString(CultureInfo.InvariantCulture))))).Append("</param>\n");
            xml.Append("<param id=\"Dhcp\"><options><option value=\"0\"/><option value=\"1\"/></options>").Append(_Value(settings.GetValueOrDefault("Dhcp", "1"))).Append("</param>\n");
            xml.Append("<param id=\"KEY\">").Append(_Value(m_state.Key)).Append("</param>\n");
            xml.Append("<param id=\"GTW_Serial\">").Append(_Value(m_state.Serial)).Append("</param>\n");
            return xml.Append("</apconfig>\n").ToString();
        }

        private static string _Value(string value)
        {
            return value == null ? string.Empty : "<value>" + WebUtility.HtmlEncode(value) + "</value>";
        }

        /// <summary>Takes the network and settings given with its key (written to its file and told on its output); refuses another key</summary>
        private (int, string) _FirstSet(System.Collections.Specialized.NameValueCollection query)
        {
            if (query["KEY"] != m_state.Key)
            {
                return (403, "<html><body>Wrong key</body></html>");
            }
            m_state.Settings = query.AllKeys.Where(x => x != null && x != "KEY" && x != "confirm").ToDictionary(x => x, x => query[x]);
            File.WriteAllText(m_file, JsonSerializer.Serialize(m_state, ms_fileOptions));
            Console.WriteLine("firstset.cgi: " + string.Join(" ", m_state.Settings.Select(x => x.Key + "=" + x.Value)));
            return (200, "<html><body>Settings saved: joining " + WebUtility.HtmlEncode(m_state.Settings.GetValueOrDefault("SSID")) + "</body></html>");
        }
    }
}
