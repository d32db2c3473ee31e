/*
 * Gives the broker URL by calling the delegate passed to the constructor, so the URL is fetched
 * fresh on each read and never stored. Each read is checked before it is returned.
 */
using System;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Broker
{
    public class BrokerConnectionSettings
        : IBrokerConnectionSettings
    {
        private readonly Func<String> m_brokerUrlGetter;

        public BrokerConnectionSettings(Func<String> brokerUrlGetter)
        {
            Check.That<PreCondition>().WithId("150210163009").IsNotNull(brokerUrlGetter);

            m_brokerUrlGetter = brokerUrlGetter;
        }

        public String BrokerUrl
        {
            get
            {
                String retVal = m_brokerUrlGetter.Invoke();

                // The returned string must be non-empty and a well-formed absolute URI, or the
                // assertion fails.
                Check.That<Assertion>().WithId("150210163040").IsNotNullOrEmpty(retVal)
                     .WithId("150210163049").IsTrue(Uri.IsWellFormedUriString(retVal, UriKind.Absolute));

                return retVal;
            }
        }
    }
}
