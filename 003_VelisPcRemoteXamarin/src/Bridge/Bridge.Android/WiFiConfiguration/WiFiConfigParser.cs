/*
 * Turns an XML document with an apconfig root into a WiFiConfig by sending each param element to a
 * handler chosen by its id attribute. The constructor fills the id-to-handler table once. The
 * handlers use three helpers: a single value element, a list of value elements, or an options
 * block with an optional value. Every helper and TryParse catch exceptions, pass them to
 * ExceptionManager and return null or default, so callers see failure only as a null result or a
 * null field.
 */
using BrineNex.Mobile.WiFiConfiguration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Bridge.WiFiConfiguration
{
    public class WiFiConfigParser : DiagnosableObject, IWiFiConfigParser
    {
        /// <summary>
        /// Keys are case-sensitive param ids. Ids missing from this table are ignored during
        /// parsing.
        /// </summary>
        private readonly Dictionary<string, Action<XElement, WiFiConfig>> m_elemParsers = new Dictionary<string, Action<XElement, WiFiConfig>>();

        public WiFiConfigParser()
        {
            m_elemParsers.Add("SSID", (elem, config) =>
            {
                config.Ssid = _TryParseOption<string>(elem);
            });
            m_elemParsers.Add("PWD", (elem, config) =>
            {
                config.Password = _TryParse<string>(elem);
            });
            m_elemParsers.Add("Dhcp", (elem, config) =>
            {
                config.Dhcp = _TryParseOption<eWiFiDhcp>(elem);
            });
            m_elemParsers.Add("IP", (elem, config) =>
            {
                // The address handlers set members of config.IpConfig in place rather than
                // replacing it.
                config.IpConfig.Address = _TryParse<IpAddress>(elem);
            });
            m_elemParsers.Add("Mask", (elem, config) =>
            {
                config.IpConfig.NetworkMask = _TryParse<IpAddress>(elem);
            });
            m_elemParsers.Add("GW", (elem, config) =>
            {
                config.IpConfig.Gateway = _TryParse<IpAddress>(elem);
            });
            m_elemParsers.Add("DNS", (elem, config) =>
            {
                config.IpConfig.Dns = _TryParse<IpAddress>(elem);
            });
            m_elemParsers.Add("KEY", (elem, config) =>
            {
                config.Key = _TryParse<string>(elem);
            });
            m_elemParsers.Add("GTW_Serial", (elem, config) =>
            {
                config.GatewaySerial = _TryParse<string>(elem);
            });
            m_elemParsers.Add("Auth", (elem, config) =>
            {
                // Auth and Rssi accept several value elements, one per list entry.
                config.AuthList = _TryParseList<eWiFiAuth>(elem);
            });
            m_elemParsers.Add("Rssi", (elem, config) =>
            {
                config.RssiList = _TryParseList<double>(elem);
            });
            m_elemParsers.Add("GTW_MAC", (elem, config) =>
            {
                config.GatewayMacAddress = _TryParse<string>(elem);
            });
            m_elemParsers.Add("FamilyName", (elem, config) =>
            {
                config.FamilyName = _TryParse<string>(elem);
            });
        }

        /// <summary>
        /// The class constraint means a missing value element yields null. Strings are returned as
        /// raw text, and other types go through ConvertTo.
        /// </summary>
        private T _TryParse<T>(XContainer elem) where T : class
        {
            try
            {
                var valueElem = elem.Element("value");
                if (valueElem == null)
                    return default(T);

                if (typeof(T) == typeof(string))
                    return (T)(object)valueElem.Value;
                return valueElem.Value.ConvertTo<T>();
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
                return default(T);
            }
        }

        /// <summary>
        /// No value elements gives an empty list, but one value that fails to convert discards the
        /// whole list: values "1" and "x" read as double give null.
        /// </summary>
        private List<T> _TryParseList<T>(XContainer elem)
        {
            try
            {
                List<T> lst = new List<T>();

                var valueElems = elem.Elements("value");
                foreach (var ve in valueElems)
                {
                    if (typeof(T) == typeof(string))
                        lst.Add((T)(object)ve.Value);
                    else
                        lst.Add(ve.Value.ConvertTo<T>());
                }
                return lst;
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
                return null;
            }
        }

        /// <summary>
        /// No options element, or any option without a value attribute, gives null for the whole
        /// field. The value element is optional, and encoding="hex" only sets a flag.
        /// </summary>
        private WiFiCfgOption<T> _TryParseOption<T>(XContainer elem)
        {
            try
            {
                var optionsElem = elem.Element("options");
                if (optionsElem == null)
                    return null;

                var encodingAttr = optionsElem.Attribute("encoding");

                var option = new WiFiCfgOption<T>();

                if (encodingAttr != null && encodingAttr.Value == "hex")
                    option.IsHexEncoded = true;

                var phyOptionElems = optionsElem.Elements("option");
                foreach (var pe in phyOptionElems)
                {
                    var valueAttr = pe.Attribute("value");
                    if (valueAttr == null)
                        return null;

                    option.AddOption(valueAttr.Value);
                }

                var valueElem = elem.Element("value");
                if (valueElem != null)
                    option.SetValue(valueElem.Value);

                return option;
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
                return null;
            }
        }

        public WiFiConfig TryParse(Stream stream)
        {
            try
            {
                // A root element with any name other than apconfig yields null, not an empty
                // config.
                var apconfig = XDocument.Load(stream).Element("apconfig");
                if (apconfig == null)
                    return null;
                var prms = apconfig.Elements("param");

                var config = new WiFiConfig();

                foreach (var p in prms)
                {

                    // One param without an id attribute aborts the whole parse, even if earlier
                    // params were already applied.
                    var idAttr = p.Attribute("id");
                    if (idAttr == null)
                        return null;
                    var id = idAttr.Value;

                    Action<XElement, WiFiConfig> parser;
                    m_elemParsers.TryGetValue(id, out parser);
                    // Handlers assign fields, so if an id appears twice the later param wins.
                    if (parser != null)
                        parser(p, config);
                }
                return config;
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
                return null;
            }
        }
    }
}
