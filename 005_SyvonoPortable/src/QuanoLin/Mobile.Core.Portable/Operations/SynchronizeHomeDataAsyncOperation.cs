using System;
using System.Threading.Tasks;
using UtilsLite;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using UtilsLite.Patterns;
using UtilsLite.Helpers;

namespace QuanoLin.Mobile.Core.Operations
{
    /// <remarks>
    /// This operation trys to overcome the slowness of the retrieval of home data from the webapi caused
    /// by the plant status query. Despite our attempt to remove that bottleneck to the most extent we
    /// still need to synchronize plant modes and other important values after changing a setting 
    /// in the Home screen.
    /// </remarks>
    public class SynchronizeHomeDataAsyncOperation : AsyncOperationBase
    {
        private bool m_ecoActive;
        private int m_requestedShowers;
        private eVelisPlantMode m_mode;
        private bool m_on;

        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();

        internal SynchronizeHomeDataAsyncOperation(AppStateSnapshot appState)
            : base(eOperationId.SynchronizeHomeData, appState)
        {
            this.WithDefaultRunDelay();
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            var result = await PlantService.@_.GetData(
                m_appState.AuthToken,
                m_appState.CurrentGatewayId,
                CacheExpirationPolicy.AlwaysExpired,
                m_cancellationTokenSource.Token,
                this);
            if (!result.Success)
            {
                return ResultInfo.Failure();
            }

            m_cancellationTokenSource.Token.ThrowIfCancellationRequested();
            PlantData data = result.Result;
            if (data.On != m_on)
            {
                Logger.WriteWarning("\"PlantData.On\" is different from the expected value");
                return ResultInfo.Failure();
            }

            m_cancellationTokenSource.Token.ThrowIfCancellationRequested();
            // True && special modes: Simulate there was no response and keep the requested mode.
            // This is to manage the special modes that have no command value: they use command variable
            // to turn off other things.
            if (!(data.Mode == eVelisPlantMode.ThirdPartyControl && m_mode == eVelisPlantMode.Shower) &&
                data.Mode != m_mode)
            {
                Logger.WriteWarning("\"PlantData.Mode\" is different from the expected value");
                return ResultInfo.Failure();
            }

            m_cancellationTokenSource.Token.ThrowIfCancellationRequested();
            if (data.EcoActive != m_ecoActive)
            {
                Logger.WriteWarning("\"PlantData.EcoActive\" is different from the expected value");
                return ResultInfo.Failure();
            }

            m_cancellationTokenSource.Token.ThrowIfCancellationRequested();
            if (data.RequestedShowers != m_requestedShowers)
            {
                Logger.WriteWarning("\"PlantData.RequestedShowers\" is different from the expected value");
                return ResultInfo.Failure();
            }
            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.PlantData.Get(m_appState.CurrentGatewayId);
            m_ecoActive = plantData.EcoActive;
            m_requestedShowers = plantData.RequestedShowers;
            m_mode = plantData.Mode;
            m_on = plantData.On;
        }
    }
}
