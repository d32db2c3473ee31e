/*
 * Supplies the base URL, chosen by a secure flag, and the app id.
 */
using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IProxySettings
    {
        string BaseUrl(bool secure = false);
        string AppId { get; }
    }
}
