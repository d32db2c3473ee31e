/*
 * Changes the Slp plant's operative mode. Before queueing, it saves a clone of the local plant
 * data, applies the new mode, reruns the predictor and stores the result. When run, it sends both
 * the new and the previous mode to the plant proxy, so OnBeforeEnqueue must run before _DoRunAsync
 * because the previous mode comes from the clone. After queueing, it replaces pending home-data
 * syncs with a fresh one, and Undo restores the clone.
 */
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    #region Class SlpSetOperativeModeAsyncOperation
    public class SlpSetOperativeModeAsyncOperation : AsyncOperationBase
    {
        #region Fields
        public readonly Injectable<ISlpPlantDataProxy> PlantDataProxy = new Injectable<ISlpPlantDataProxy>();

        private readonly eSlpOperativeMode m_newMode;
        /// <summary>
        /// Protected, so subclasses can read the snapshot that Undo writes back.
        /// </summary>
        protected SlpPlantData m_prevPlantData;
        #endregion

        #region Constructors
        public SlpSetOperativeModeAsyncOperation(AppStateSnapshot appState, eSlpOperativeMode newMode) :
           base(eOperationId.SetSlpOperativeMode, appState)
        {
            m_newMode = newMode;
        }
        #endregion

        #region Overrides
        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // Fails when OnBeforeEnqueue has not stored the snapshot yet.
            Check.That<Assertion>().WithId("181022141027").IsNotNull(m_prevPlantData);
            ProxyResult<Null> result = await PlantDataProxy.@_.SetOperativeMode(m_appState.AuthToken, m_appState.CurrentGatewayId, m_newMode, m_prevPlantData.OperativeMode, m_cancellationTokenSource.Token);
            if (!result.Success)
            {
                return ResultInfo.Failure();
            }
            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.SlpPlantData.Get(m_appState.CurrentGatewayId);
            m_prevPlantData = plantData.Clone();
            plantData.OperativeMode = m_newMode;
            SlpPredictor.Predict(plantData);
            Database.SlpPlantData.AddOrUpdate(plantData);
        }

        internal override void OnAfterEnqueue()
        {
            // Drops any queued sync operations before enqueuing one new sync.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SlpSynchronizeHomeData);
            OperationQueue.Enqueue(new SlpSynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo()
        {
            Database.SlpPlantData.AddOrUpdate(m_prevPlantData);
        }
        #endregion
    }
    #endregion
}
