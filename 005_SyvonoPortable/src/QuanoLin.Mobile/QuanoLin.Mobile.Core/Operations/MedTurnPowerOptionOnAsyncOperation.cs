/*
 * Turns the Med plant's power option on in two stages. Before queueing, it keeps a clone of the
 * local plant data, sets the option on, reruns the Med predictor and saves the result. When run,
 * it asks the plant proxy to switch the option on for the current gateway. After queueing, it
 * replaces any pending home-data sync with a new one, and Undo restores the saved clone.
 */
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    #region Class MedTurnPowerOptionOnAsyncOperation
    public class MedTurnPowerOptionOnAsyncOperation: AsyncOperationBase
    {
        #region Constructors
        public MedTurnPowerOptionOnAsyncOperation(AppStateSnapshot appState) : base(eOperationId.MedTurnPowerOptionOn, appState)
        {
        }
        #endregion

        #region Fields
        public readonly Injectable<IMedPlantDataProxy> PlantDataProxy = new Injectable<IMedPlantDataProxy>();

        /// <summary>
        /// Snapshot taken in OnBeforeEnqueue that Undo writes back; it stays null until that method
        /// has run.
        /// </summary>
        private MedPlantData m_prevPlantData;
        #endregion

        #region Implementations
        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            ProxyResult<Null> result = await PlantDataProxy.@_.SwitchPowerOption(m_appState.AuthToken, m_appState.CurrentGatewayId, true, m_cancellationTokenSource.Token);
            if (!result.Success)
            {
                return ResultInfo.Failure();
            }
            return ResultInfo.Success();
        }
        #endregion

        #region Overrides
        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.MedPlantData.Get(m_appState.CurrentGatewayId);
            m_prevPlantData = plantData.Clone();
            plantData.PowerOptionOn = true;
            // The predictor runs on the edited object, so what gets saved already reflects the
            // option being on.
            MedPredictor.Predict(plantData);
            Database.MedPlantData.AddOrUpdate(plantData);
        }

        internal override void OnAfterEnqueue()
        {
            // Removing queued sync operations first leaves a single fresh sync behind this change.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.MedSynchronizeHomeData);
            OperationQueue.Enqueue(new MedSynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo()
        {
            Database.MedPlantData.AddOrUpdate(m_prevPlantData);
        }
        #endregion
    }
    #endregion
}
