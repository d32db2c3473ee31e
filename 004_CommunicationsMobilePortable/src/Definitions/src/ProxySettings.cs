/*
 * Supplies proxies with an app id and a base URL read fresh from the getter on each call, so a
 * changed server address is picked up without rebuilding the settings.
 */
using System;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Communications
{
    public class ProxySettings : IProxySettings
    {
        private readonly Func<string> m_baseUrlGetter;
        private readonly string       m_appId;

        public ProxySettings(Func<string> baseUrlGetter, string appId)
        {
            Check.That<PreCondition>().WithId("150210162716").IsNotNull(baseUrlGetter)
                                      .WithId("181219100434").IsNotNullOrEmpty(appId);

            m_baseUrlGetter = baseUrlGetter;
            m_appId         = appId;
        }

        public string AppId
        {
            get { return m_appId; }
        }

        string IProxySettings.BaseUrl(Boolean secure)
        {
            var rawResult = m_baseUrlGetter.Invoke();
            Check.That<Assertion>().WithId("150210162823").IsNotNullOrEmpty(rawResult)
                                   .WithId("150210162831").IsTrue(Uri.IsWellFormedUriString(rawResult, UriKind.Absolute));

            var builder = new UriBuilder(rawResult);
            if (builder.Port == 80)
            {
                if (secure)
                {
                    builder.Scheme = "https";
                    builder.Port   = 443;
                }
                else
                {
                    builder.Scheme = "http";
                    builder.Port   = 80;
                }
            }

            return builder.Uri.ToString();
        }
    }
}
