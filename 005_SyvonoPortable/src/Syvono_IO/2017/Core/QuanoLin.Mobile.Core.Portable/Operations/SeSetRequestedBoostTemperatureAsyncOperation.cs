/*
 * Sets the requested boost temperature for the current gateway as a queued, undoable operation.
 * Before it is enqueued, it snapshots the local plant data, writes the new temperature, lets the
 * predictor update the predicted status and stores the record, and Undo writes the snapshot back.
 * After it is enqueued, it folds related pending operations into the queue and appends a fresh
 * home data sync. The run needs the snapshot, so OnBeforeEnqueue must happen before _DoRunAsync;
 * the run then sends both the new and the previous temperature to the gateway.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeSetRequestedBoostTemperatureAsyncOperation : AsyncOperationBase
    {
        #region Fields/Properties

        public readonly Injectable<ISePlantDataProxy> PlantDataProxy = new Injectable<ISePlantDataProxy>();

        private readonly decimal m_newTemp;
        /// <summary>
        /// Set by OnBeforeEnqueue and read by both the run and Undo; it stays null until then.
        /// </summary>
        private SePlantData m_prevPlantData;

        #endregion // Fields/Properties

        #region Public Methods

        public SeSetRequestedBoostTemperatureAsyncOperation(AppStateSnapshot appState, decimal newTemp) : base(eOperationId.SeSetRequestedBoostTemperature, appState)
        {
            this.m_newTemp = newTemp;

            // Default Run Delay
            AsyncOperationHelper.WithDefaultRunDelay(this);
        }// SeSetRequestedBoostTemperatureAsyncOperation()

        #endregion // Public Methods

        #region AsyncOperationBase Members

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // Execute Run On Gateway
            Check.That<Assertion>().WithId("170619151129").IsNotNull(this.m_prevPlantData);
            CancellationToken ct = this.m_cancellationTokenSource.Token;
            // The previous value comes from the snapshot because the stored record already holds
            // the new temperature.
            var prevBoost = this.m_prevPlantData.BoostRequestedTemperature;
            var result = await this.PlantDataProxy.Value.SetRequestedBoostTemperature(this.m_appState.AuthToken, this.m_appState.CurrentGatewayId, this.m_newTemp, prevBoost, ct);
            if (!result.Success)
            {
                // Failed
                return ResultInfo.Failure();
            }

            // Done With Success
            return ResultInfo.Success();
        }// _DoRunAsync()

        #endregion // AsyncOperationBase Members

        #region IUndoableOperation Members

        internal override void Undo()
        {
            this.Database.SePlantData.AddOrUpdate(this.m_prevPlantData);
        }// Undo()

        internal override void OnBeforeEnqueue()
        {
            // Store Prev
            var pd = this.Database.SePlantData.Get(this.m_appState.CurrentGatewayId);
            // The clone keeps the snapshot from changing when pd is edited below.
            this.m_prevPlantData = pd.Clone();

            // Apply Locally
            pd.BoostRequestedTemperature = this.m_newTemp;

            // Reflect predicted status
            this.SePredictor.Predict(pd);

            this.Database.SePlantData.AddOrUpdate(pd);
        }// OnBeforeEnqueue()

        internal override void OnAfterEnqueue()
        {
            // Find / Remove Boost Temporary Mode Operations
            IList<AsyncOperationBase> opsBoostTempModeToCombine = this.OperationQueue.RemoveWhere(op => op.Id == eOperationId.SeSetBoostTemporaryMode && op.TargetGateway == m_appState.CurrentGatewayId && op.RunDelay.HasValue);

            // Evaluate Prev Mode
            eSePlantMode prevMode = EnumHelper<eSePlantMode>.Invalid;
            // If none were found, prevMode stays Invalid, but it is then never used.
            if(opsBoostTempModeToCombine.Any())
            {
                // Fetch From Previous Pending Operations
                prevMode = opsBoostTempModeToCombine.OfType<SeSetBoostTemporaryModeAsyncOperation>().Select(x => x.PreviousMode).First();
            }

            // Remove Other Possible Pending Home Data Sync Requests
            this.OperationQueue.RemoveWhere(x => x.Id == eOperationId.SeSynchronizeHomeData);

            // Find Other Possible Pending Settings Requests To The Same Gateway
            IList<AsyncOperationBase> opsToCombine = this.OperationQueue.PendingOperationsWhere(op => op.IsTrackable && op.TargetGateway == this.TargetGateway && op.Id == this.Id && !ReferenceEquals(op, this));

            // Combine If Needed
            AsyncOperationBase last = opsToCombine.LastOrDefault();
            // Only the last match is dropped; with pending A and B, B is removed and A stays in
            // the queue.
            if(last != null)
            {
                // Remove Last Only
                this.OperationQueue.RemoveWhere(op => ReferenceEquals(op, last));
            }

            // Enqueue Boost Temporary Mode
            if (opsBoostTempModeToCombine.Any())
            {
                // One boost temporary mode operation replaces all of the removed ones, so the mode
                // is set after the new temperature.
                this.OperationQueue.Enqueue(new SeSetBoostTemporaryModeAsyncOperation(this.m_appState, prevMode));
            }

            // Enqueue Server Sync For Data Acc.
            this.OperationQueue.Enqueue(new SeSynchronizeHomeDataAsyncOperation(this.m_appState));
        }// OnAfterEnqueue()

        #endregion // IUndoableOperation Members
    }// SeSetRequestedBoostTemperatureAsyncOperation (Class)
}
