/*
 * Turns the Slp plant on for the current gateway as a queued, undoable operation. OnBeforeEnqueue
 * snapshots the local record, marks it on, runs the predictor and stores it, so the local view
 * changes before the gateway is contacted; Undo restores the snapshot. OnAfterEnqueue swaps any
 * pending Slp home data sync for one new sync queued behind this operation. The run sends a
 * switch-on request and maps its success to the result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SlpTurnOnAsyncOperation : AsyncOperationBase
    {
        #region Fields/Properties

        public readonly Injectable<ISlpPlantDataProxy> PlantDataProxy = new Injectable<ISlpPlantDataProxy>();

        /// <summary>
        /// Filled by OnBeforeEnqueue; Undo writes it back, so Undo depends on that call having run
        /// first.
        /// </summary>
        private SlpPlantData m_prevPlantData;

        #endregion // Fields/Properties

        #region Public Methods

        public SlpTurnOnAsyncOperation(AppStateSnapshot appState) : base(eOperationId.SlpTurnOn, appState)
        {
        }// SlpTurnOnAsyncOperation()

        #endregion // Public Methods

        #region AsyncOperationBase Members

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            CancellationToken ct = this.m_cancellationTokenSource.Token;
            // Passing true asks the gateway to switch the plant on.
            var result = await this.PlantDataProxy.Value.Switch(this.m_appState.AuthToken, this.m_appState.CurrentGatewayId, true, ct);
            if (!result.Success)
                return ResultInfo.Failure();

            // Done With Success
            return ResultInfo.Success();
        }// _DoRunAsync()

        #endregion // AsyncOperationBase Members

        #region IUndoableOperation Members

        internal override void OnBeforeEnqueue()
        {
            // Store Prev
            var slp = this.Database.SlpPlantData.Get(this.m_appState.CurrentGatewayId);
            // The clone keeps the snapshot apart from the record that is changed below.
            this.m_prevPlantData = slp.Clone();

            // Apply Locally
            slp.On = true;

            // Reflect predicted status
            this.SlpPredictor.Predict(slp);

            this.Database.SlpPlantData.AddOrUpdate(slp);
        }// OnBeforeEnqueue()

        internal override void OnAfterEnqueue()
        {
            // Remove Other Possible Pending Home Data Sync Requests
            this.OperationQueue.RemoveWhere(x => x.Id == eOperationId.SlpSynchronizeHomeData);

            // Enqueue Server Sync For Data Acc.
            this.OperationQueue.Enqueue(new SlpSynchronizeHomeDataAsyncOperation(this.m_appState));
        }// OnAfterEnqueue()

        internal override void Undo()
        {
            this.Database.SlpPlantData.AddOrUpdate(this.m_prevPlantData);
        }// Undo()

        #endregion // IUndoableOperation Members
    }// SlpTurnOnAsyncOperation (Class)
}
