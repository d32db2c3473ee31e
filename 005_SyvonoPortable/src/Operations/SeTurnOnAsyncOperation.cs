/*
 * Turns the plant on. It follows the same pattern as the set-mode operations. On enqueue it clones
 * the stored data for Undo, sets On, recomputes the derived fields with SePredictor and saves
 * them. After enqueue it replaces any queued home-data sync. When run, it sends a Switch(true)
 * request and maps the proxy's success flag to the result.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeTurnOnAsyncOperation : AsyncOperationBase
    {
        #region Fields

        private SePlantData m_prevPlantData;

        #endregion

        #region Exported properties

        public readonly Injectable<ISePlantDataProxy> PlantDataProxy = new Injectable<ISePlantDataProxy>();

        #endregion

        #region Constructors

        public SeTurnOnAsyncOperation(AppStateSnapshot appState)
            :base(eOperationId.SeTurnOn, appState)
        {
        }

        #endregion

        #region Methods implementation of AsyncOperationBase

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
        	var response = await PlantDataProxy._.Switch(
					m_appState.AuthToken,
					m_appState.CurrentGatewayId,
					true,
			        m_cancellationTokenSource.Token
        	);

            return response.Success ? ResultInfo.Success() : ResultInfo.Failure();
        }

        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.SePlantData.Get(m_appState.CurrentGatewayId);

            // The clone is taken before On is set, so Undo restores the state from before the
            // switch.
            m_prevPlantData = plantData.Clone();
            plantData.On = true;

            SePredictor.Predict(plantData);
            Database.SePlantData.AddOrUpdate(plantData);
        }

        internal override void OnAfterEnqueue()
        {
            // Only one sync stays queued, and it is created after this operation saved its
            // predicted state.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SeSynchronizeHomeData);
            OperationQueue.Enqueue(new SeSynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo()
        {
            Database.SePlantData.AddOrUpdate(m_prevPlantData);
        }

        #endregion
    }
}
