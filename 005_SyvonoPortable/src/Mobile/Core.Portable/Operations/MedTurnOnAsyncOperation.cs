/*
 * Turns the plant on optimistically: before queuing, the stored plant data is marked on, passed
 * through MedPredictor and saved, and a clone is kept so Undo can restore it. Running the
 * operation sends the switch-on request to the proxy. After queuing, any pending home-data sync is
 * replaced by a new one, so the server state is checked against the updated values.
 */
using System.Threading.Tasks;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Communications.Proxies;
using UtilsLite;
using UtilsLite.Async;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class MedTurnOnAsyncOperation : AsyncOperationBase
    {
        private MedPlantData m_prevPlantData;

        public readonly Injectable<IMedPlantDataProxy> PlantDataProxy = new Injectable<IMedPlantDataProxy>();

        public MedTurnOnAsyncOperation(AppStateSnapshot appState)
            : base(eOperationId.MedTurnOn, appState)
        {
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            var proxyResult = await PlantDataProxy._.Switch(m_appState.AuthToken, m_appState.CurrentGatewayId, true,
                m_cancellationTokenSource.Token);
            if (!proxyResult.Success)
            {
                return ResultInfo.Failure();
            }
            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            MedPlantData plantData = Database.MedPlantData.Get(m_appState.CurrentGatewayId);
            // The clone is taken before plantData is changed, so Undo gets the state as it was
            // before the change.
            m_prevPlantData = plantData.Clone();
            plantData.On = true;
            MedPredictor.Predict(plantData);
            Database.MedPlantData.AddOrUpdate(plantData);
        }

        internal override void OnAfterEnqueue()
        {
            // Drops earlier sync operations so that only one check stays queued.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.MedSynchronizeHomeData);
            OperationQueue.Enqueue(new MedSynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo()
        {
            Database.MedPlantData.AddOrUpdate(m_prevPlantData);
        }
    }
}
