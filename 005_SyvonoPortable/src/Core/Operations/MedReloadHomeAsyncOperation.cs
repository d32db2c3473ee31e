/*
 * Reloads the current gateway's home data with two service calls in sequence: first the plant
 * data, then the bus errors. Both use the same auth token, gateway, cache policy and cancellation
 * token. If the first call fails, the second is skipped and the operation reports failure.
 */
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class MedReloadHomeAsyncOperation : AsyncOperationBase
    {
        private readonly ICacheExpirationPolicy m_policy;

        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        public readonly Injectable<IAppEnvironment> AppEnvironment = new Injectable<IAppEnvironment>();

        public MedReloadHomeAsyncOperation(AppStateSnapshot appState, ICacheExpirationPolicy policy)
            : base(eOperationId.MedReloadHome, appState)
        {
            // The policy is required because it drives both fetches and ShowProgressFeedback.
            Check.That<PreCondition>().WithId("170711151845").IsNotNull(policy);
            m_policy = policy;
        }

        /// <summary>
        /// Progress is shown only when the policy is CacheExpirationPolicy.AlwaysExpired.
        /// </summary>
        public override bool ShowProgressFeedback => m_policy == CacheExpirationPolicy.AlwaysExpired;

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // One token is read up front, so cancelling the operation's source affects both calls.
            var token = m_cancellationTokenSource.Token;

            var result = await PlantService._.GetMedData(m_appState.AuthToken, m_appState.CurrentGatewayId, m_policy, token, this, false);
            if (!result.Success)
            {
                return ResultInfo.Failure();
            }

            var result2 = await PlantService._.GetBusErrors(
                cancellationToken: token,
                authToken: m_appState.AuthToken,
                gatewayId: m_appState.CurrentGatewayId,
                systemCulture: AppEnvironment._.SystemCulture,
                policy: m_policy);

            if (!result2.Success)
            {
                return ResultInfo.Failure();
            }

            return ResultInfo.Success();
        }
    }
}
