/*
 * Contract that exposes one read-only broker URL string.
 */
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Communications.Broker
{
    public interface IBrokerConnectionSettings
    {
        string
        BrokerUrl
        { get; }
    }
}
