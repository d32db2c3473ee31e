using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using UtilsLite;
using UtilsLite.Patterns;

namespace BrineNex.Mobile.WiFiConfiguration
{
    /// <summary>
    /// Registers the gateway through the cloud's registration proxy with the signed-in user's token; once registered, the
    /// user's plants are read again, so that the app holds the new one.
    /// </summary>
    public class GwRegistrationProxyAdapter : IGwRegistrationProxyAdapter
    {
        public readonly Injectable<IGwRegistrationProxy> GwRegistrationProxy = new Injectable<IGwRegistrationProxy>();
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();

        public async Task<IResultInfo<Null>> Register(GwRegistrationRequestDTO request, string appId, CancellationToken cancellationToken)
        {
            var result = await GwRegistrationProxy._.Register(AppState._.AuthToken, request, appId, cancellationToken);
            if (!result.Success)
            {
                return ResultInfo.Failure();
            }
            await PlantService._.MyPlants(AppState._.AuthToken, appId, cancellationToken);
            return ResultInfo.Success();
        }
    }
}
