/*
 * Turns the current gateway's plant off, or only its boost off, as queued operations that change
 * the local database optimistically before the server is asked. OnBeforeEnqueue loads the cached
 * plant data, keeps a clone as the previous state, clears On or BoostOn, lets SlpPredictor.Predict
 * adjust the rest and stores the result. _DoRunAsync then sends the matching proxy command. Undo
 * writes the clone back. OnAfterEnqueue swaps any waiting sync for a new
 * SlpSynchronizeHomeDataAsyncOperation. OnBeforeEnqueue must run before _DoRunAsync or Undo,
 * because both depend on the stored clone.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations {
    public class SlpTurnOffAsyncOperation : AsyncOperationBase {
        public readonly         Injectable<ISlpPlantDataProxy> PlantDataProxy = new Injectable<ISlpPlantDataProxy>();

        /// <summary>
        /// State from before the change, which Undo restores; it stays null until OnBeforeEnqueue
        /// has run.
        /// </summary>
        private Entities.SlpPlantData m_prevPlantData;

        public SlpTurnOffAsyncOperation(AppStateSnapshot appState) : base(eOperationId.SlpTurnOff, appState) {
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync() {
            var ct = m_cancellationTokenSource.Token;
            // Sends false, meaning off, for the snapshot's gateway; only the Success flag of the
            // reply is used, so every failure becomes a plain Failure.
            var result = await PlantDataProxy._.Switch(m_appState.AuthToken,
                                                       m_appState.CurrentGatewayId,
                                                       false,
                                                       ct);
            if (!result.Success) return ResultInfo.Failure();
            return ResultInfo.Success();
        }
        
        internal override void OnBeforeEnqueue() {
            var newPlantData = Database.SlpPlantData.Get(m_appState.CurrentGatewayId);
            // Cloning before On is cleared keeps the old value apart from the fetched instance
            // that is changed and stored.
            m_prevPlantData    = newPlantData.Clone();
            newPlantData.On    = false;

            // The prediction runs before the save, so the stored data holds the predicted
            // follow-on values as well as On = false.
            SlpPredictor.Predict(newPlantData);
            Database.SlpPlantData.AddOrUpdate(newPlantData);
        }

        internal override void OnAfterEnqueue() {
            // Removing waiting syncs first means the sync queued next replaces them rather than
            // adding to them.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SlpSynchronizeHomeData);
            OperationQueue.Enqueue(new SlpSynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo() {
            Database.SlpPlantData.AddOrUpdate(m_prevPlantData);
        }
    }

    public class SlpTurnOffBoostAsyncOperation : AsyncOperationBase {
        public readonly Injectable<ISlpPlantDataProxy> PlantDataProxy = new Injectable<ISlpPlantDataProxy>();

        protected Entities.SlpPlantData m_prevPlantData;

        public SlpTurnOffBoostAsyncOperation(AppStateSnapshot appState) : base(eOperationId.SlpTurnOffBoost, appState) {
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync() {
            // Stops the run when OnBeforeEnqueue has not captured the previous state for this
            // instance.
            Check.That<Assertion>()
                 .WithId("170619122627")
                 .IsNotNull(m_prevPlantData);
            var ct = m_cancellationTokenSource.Token;
            var result = await PlantDataProxy._.TurnBoostOff(m_appState.AuthToken,
                                                             m_appState.CurrentGatewayId,
                                                             ct);
            if (!result.Success) return ResultInfo.Failure();
            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue() {
            var newPlantData = Database.SlpPlantData.Get(m_appState.CurrentGatewayId);
            m_prevPlantData       = newPlantData.Clone();
            newPlantData.BoostOn  = false;

            SlpPredictor.Predict(newPlantData);
            Database.SlpPlantData.AddOrUpdate(newPlantData);
        }

        internal override void OnAfterEnqueue() {
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SlpSynchronizeHomeData);
            OperationQueue.Enqueue(new SlpSynchronizeHomeDataAsyncOperation(m_appState));
        }

        internal override void Undo() {
            Database.SlpPlantData.AddOrUpdate(m_prevPlantData);
        }
    }
}
