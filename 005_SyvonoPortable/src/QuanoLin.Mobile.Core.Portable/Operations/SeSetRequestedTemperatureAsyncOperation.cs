/*
 * Changes the requested temperature of the current gateway's plant by updating local data at once
 * and sending the request to the server later. OnBeforeEnqueue snapshots the stored plant data,
 * then writes the new temperature and a prediction. Undo and the server call both use that
 * snapshot. OnAfterEnqueue merges this request with a pending identical one and queues a fresh
 * home-data sync. _DoRunAsync needs the snapshot, so OnBeforeEnqueue must run first.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeSetRequestedTemperatureAsyncOperation : AsyncOperationBase
    {
        private readonly decimal m_newTemp;
        /// <summary>
        /// Plant data from before this change. It is set in OnBeforeEnqueue or taken over from a
        /// replaced request, and Undo writes it back.
        /// </summary>
        private SePlantData m_prevPlantData;

        public readonly Injectable<ISePlantDataProxy> PlantDataProxy = new Injectable<ISePlantDataProxy>();  

        public SeSetRequestedTemperatureAsyncOperation(AppStateSnapshot appState, decimal newTemp) : 
            base(eOperationId.SeSetRequestedTemperature, appState)
        {
            m_newTemp = newTemp;
            
            this.WithDefaultRunDelay();
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // Fails if OnBeforeEnqueue never ran, since the previous temperature comes from the
            // snapshot.
            Check.That<Assertion>().WithId("170619150637").IsNotNull(m_prevPlantData);

            var cancellationToken = m_cancellationTokenSource.Token;
            // Sends both the new and the previous requested temperature. Only the Success flag of
            // the reply is used.
            var result = 
                await PlantDataProxy._.SetRequestedTemperature(m_appState.AuthToken,
                                                               m_appState.CurrentGatewayId,
                                                               m_newTemp,
                                                               m_prevPlantData.RequestedTemperature,
                                                               cancellationToken);                
        
            if (!result.Success)
            {
                return ResultInfo.Failure();
            }

            return ResultInfo.Success();
        }

        internal override void Undo()
        {
            Database.SePlantData.AddOrUpdate(m_prevPlantData);
        }

        internal override void OnBeforeEnqueue()
        {
            var plantData = Database.SePlantData.Get(m_appState.CurrentGatewayId);
            // The clone is taken before the temperature is changed, so the snapshot keeps the old
            // value.
            m_prevPlantData = plantData.Clone();
            plantData.RequestedTemperature = m_newTemp;

            // Predict sees the new requested temperature because it is assigned first.
            SePredictor.Predict(plantData);
            Database.SePlantData.AddOrUpdate(plantData);
        }

        internal override void OnAfterEnqueue()
        {
            // Pending syncs are dropped here and one new sync is enqueued at the end, so it sits
            // behind this request.
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SeSynchronizeHomeData);

            // Replace identical request if on the queue
            var identicalRequests = OperationQueue
                .PendingOperationsWhere(op => op.IsTrackable &&
                                              op.TargetGateway == TargetGateway &&
                                              op.Id == Id &&
                                              !ReferenceEquals(op, this));

            var last = identicalRequests.LastOrDefault();
            if (last != null)
            {
                // Inheriting the replaced request's snapshot lets Undo return to the state before
                // the first merged change: 20 to 21, then 21 to 22, undoes to 20.
                m_prevPlantData = ((SeSetRequestedTemperatureAsyncOperation) last).m_prevPlantData;
                OperationQueue.RemoveWhere(op => ReferenceEquals(op, last));
            }

            OperationQueue.Enqueue(new SeSynchronizeHomeDataAsyncOperation(m_appState));
        }
    }
}
