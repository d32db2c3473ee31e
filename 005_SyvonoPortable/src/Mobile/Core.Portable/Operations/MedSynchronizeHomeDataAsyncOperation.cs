/*
 * Checks that the server has caught up with local changes: when enqueued, the operation copies the
 * stored on flag, mode and requested temperature for the current gateway, and when run it fetches
 * fresh plant data and fails if any of the three differs. OnBeforeEnqueue must happen before
 * _DoRunAsync, since the run compares against those copied fields. A failed fetch or any mismatch
 * gives a failure result, while cancellation between checks throws instead.
 */
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Async;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class MedSynchronizeHomeDataAsyncOperation : AsyncOperationBase
    {
        /// <summary>
        /// Expected values copied from the local database in OnBeforeEnqueue; until that runs they
        /// hold their defaults.
        /// </summary>
        private decimal m_requestedTemperature;
        private eMedPlantMode m_mode;
        private bool m_on;

        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();

        internal MedSynchronizeHomeDataAsyncOperation(AppStateSnapshot appState)
            : base(eOperationId.MedSynchronizeHomeData, appState)
        {
            AsyncOperationHelper.WithDefaultRunDelay(this);
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            CancellationToken cancellationToken = m_cancellationTokenSource.Token;

            // AlwaysExpired tells the service not to accept cached data, so the comparison uses a
            // fresh read.
            var plantDataResult = await PlantService._.GetMedData(m_appState.AuthToken, m_appState.CurrentGatewayId, CacheExpirationPolicy.AlwaysExpired, cancellationToken, this, false);
            if (!plantDataResult.Success)
            {
                return ResultInfo.Failure();
            }
            cancellationToken.ThrowIfCancellationRequested();
            MedPlantData plantData = plantDataResult.Result;
            if (plantData.On != m_on)
            {
                Logger.WriteWarning(@"""MedPlantData.On"" is different from the expected value");
                return ResultInfo.Failure();
            }
            cancellationToken.ThrowIfCancellationRequested();
            // A server mode of Program matches any expected mode for which IsDailyProg() is true;
            // every other expected mode must equal the server mode exactly.
            if (!(plantData.Mode == eMedPlantMode.Program && m_mode.IsDailyProg()) && plantData.Mode != m_mode)
            {
                Logger.WriteWarning(@"""MedPlantData.Mode"" is different from the expected value");
                return ResultInfo.Failure();
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Decimal equality ignores trailing zeros, so 20.5 and 20.50 match, but any other
            // difference fails.
            if (plantData.RequestedTemperature != m_requestedTemperature)
            {
                Logger.WriteWarning(@"""MedPlantData.RequestedTemperature"" is different from the expected value");
                return ResultInfo.Failure();
            }
            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            MedPlantData plantData = Database.MedPlantData.Get(m_appState.CurrentGatewayId);
            m_requestedTemperature = plantData.RequestedTemperature;
            m_mode = plantData.Mode;
            m_on = plantData.On;
        }
    }
}
