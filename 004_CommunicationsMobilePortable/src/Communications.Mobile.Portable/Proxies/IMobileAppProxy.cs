/*
 * Contract for app-level calls. CheckVersion takes an operating system, an app version and an app
 * id and returns a bool. The app can be registered and unregistered for an authenticated caller,
 * and debug properties can be fetched. CheckVersion and MobileDebugProperties are the only methods
 * here without an auth token.
 */
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using UtilsLite;

namespace QuanoLin.Mobile.Communications.Proxies
{
    public interface IMobileAppProxy
    {
        Task<ProxyResult<bool>> CheckVersion
            (
            eMobileOperatingSystemDTO operatingSystem,
            System.Version appVersion,
            string appId,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Null>> Register
            (
            AuthToken authToken,
            MobileAppRegistrationDTO registrationDTO,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<Null>> Unregister
            (
            AuthToken authToken,
            string registrationId,
            CancellationToken cancellationToken
            );

        Task<ProxyResult<MobileDebugPropertiesDTO>> MobileDebugProperties
            (CancellationToken cancellationToken);
    }
}
