using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using UtilsLite;
using UtilsLite.Patterns;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// Registers the gateway through the cloud's registration proxy with the signed-in user's token.
    /// </summary>
    public class GwRegistrationProxyAdapter : IGwRegistrationProxyAdapter
    {
        public readonly Injectable<IGwRegistrationProxy> GwRegistrationProxy = new Injectable<IGwRegistrationProxy>();
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();

        public async Task<IResultInfo<Null>> Register(GwRegistrationRequestDTO request, string appId, CancellationToken cancellationToken)
        {
            var result = await GwRegistrationProxy._.Register(AppState._.AuthToken, request, appId, cancellationToken);
            return result.Success ? ResultInfo.Success() : ResultInfo.Failure();
        }
    }
}
