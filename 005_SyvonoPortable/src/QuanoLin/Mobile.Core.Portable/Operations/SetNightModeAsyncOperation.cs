/*
 * Switches the plant of the current gateway to night mode optimistically. Before queueing, the
 * cached plant data is cloned, set to Night, passed to Predictor and saved, so the cache shows the
 * new mode at once. The run sends the Night request with the saved previous mode and fails if the
 * proxy reports failure. Undo writes the clone back. After queueing, any waiting home-data sync is
 * replaced by a new one that reads its expected values from the updated cache.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SetNightModeAsyncOperation : AsyncOperationBase
    {
        private PlantData m_prevPlantData;

        public readonly Injectable<IPlantDataProxy> PlantDataProxy = new Injectable<IPlantDataProxy>();

        public SetNightModeAsyncOperation(IEnumerable<object> args) :
            base(eOperationId.SetNightMode, args.OfType<AppStateSnapshot>().FirstOrDefault())
        {
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // m_prevPlantData is set only in OnBeforeEnqueue, so running the operation without
            // that step fails this assertion.
            Check.That<Assertion>().WithId("150903122355").IsNotNull(m_prevPlantData);
            CancellationToken token = m_cancellationTokenSource.Token;
            // The previous mode comes from the snapshot taken before the cache was switched to
            // Night, not from the current cache.
            eVelisPlantMode prevMode = m_prevPlantData.Mode;
            ProxyResult res = await PlantDataProxy.
                @_.SetPlantMode(m_appState.AuthToken,
                                m_appState.CurrentGatewayId,
                                eVelisPlantMode.Night,
                                prevMode,
                                token);
            if (!res.Success)
            {
                return ResultInfo.Failure();
            }
            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue()
        {
            var data = Database.PlantData.Get(m_appState.CurrentGatewayId);
            // The clone is taken before the Mode change, so Undo restores the pre-change state and
            // not the predicted one.
            m_prevPlantData = data.Clone();
            data.Mode = eVelisPlantMode.Night;
            Predictor.Predict(data);
            Database.PlantData.AddOrUpdate(data);
        }

        internal override void OnAfterEnqueue()
        {
            // Removing the queued syncs first leaves a single sync, and its expected values come
            // from the cache after this change.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SynchronizeHomeData);
            OperationQueue.Enqueue(new SynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo()
        {
            Database.PlantData.AddOrUpdate(m_prevPlantData);
        }
    }
}
