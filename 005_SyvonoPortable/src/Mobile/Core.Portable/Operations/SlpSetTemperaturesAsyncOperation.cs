/*
 * Changes the comfort temperature, and optionally the reduced temperature, of the current
 * gateway's plant as a queued operation. OnBeforeEnqueue applies the values to the cached plant
 * data, runs the predictor and saves, keeping the old data for Undo. _DoRunAsync sends a change
 * DTO that holds both the new and the old values. When it is queued, OnAfterEnqueue drops waiting
 * syncs, removes one earlier pending request of the same kind for the same gateway, and queues a
 * new sync.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations {

    public class SlpSetTemperaturesAsyncOperation : AsyncOperationBase {
        public readonly Injectable<ISlpPlantDataProxy> PlantDataProxy = new Injectable<ISlpPlantDataProxy>();

        private readonly decimal                   m_newComfortTemp;
        private readonly decimal                   m_newReducedTemp;
        private Entities.SlpPlantData m_prevPlantData;

        /// <summary>
        /// decimal.MinusOne is the default and means "leave the reduced temperature as it is"; only
        /// the comfort value is then applied and sent.
        /// </summary>
        public SlpSetTemperaturesAsyncOperation(AppStateSnapshot appState, decimal newComfortTemp, decimal newReducedTemp = decimal.MinusOne)
            : base(eOperationId.SlpSetRequestedTemperature, appState) {
            m_newComfortTemp = newComfortTemp;
            m_newReducedTemp = newReducedTemp;
            this.WithDefaultRunDelay();
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync() {
            Check.That<Assertion>()
                 .WithId("181022141110")
                 .IsNotNull(m_prevPlantData);
            var                                   ct = m_cancellationTokenSource.Token;
            var                                   dto = new ChangeValueDTO<ComfortAndReducedTempDTO>();
            // The old values come from the snapshot taken in OnBeforeEnqueue. For example, comfort
            // 21.5 with the default reduced value produces a DTO with new comfort 21.5 and the
            // previous comfort as the old value, and no reduced value.
            dto.WithNewValue(new ComfortAndReducedTempDTO().WithComfort(m_newComfortTemp))
               .WithOldValue(new ComfortAndReducedTempDTO().WithComfort(m_prevPlantData.ComfortTemperature));
            // The reduced pair is added only for values above -1. A caller that passes 17 sends
            // new reduced 17 and the previous reduced value as the old one.
            if (m_newReducedTemp > decimal.MinusOne) {
                dto.NewValue.WithReduced(m_newReducedTemp);
                dto.OldValue.WithReduced(m_prevPlantData.ReducedTemperature);
            }

            var result = await PlantDataProxy._.SetTemperatures(m_appState.AuthToken,
                                                                m_appState.CurrentGatewayId,
                                                                dto,
                                                                ct);
            if (!result.Success) return ResultInfo.Failure();
            return ResultInfo.Success();
        }

        internal override void Undo() {
            Database.SlpPlantData.AddOrUpdate(m_prevPlantData);
        }

        internal override void OnBeforeEnqueue() {
            var newPlantData = Database.SlpPlantData.Get(m_appState.CurrentGatewayId);
            m_prevPlantData                     = newPlantData.Clone();
            newPlantData.ComfortTemperature     = m_newComfortTemp;
            // With the sentinel, the cached reduced temperature is left as it was.
            if (m_newReducedTemp != decimal.MinusOne) {
                newPlantData.ReducedTemperature = m_newReducedTemp;
            }

            SlpPredictor.Predict(newPlantData);
            Database.SlpPlantData.AddOrUpdate(newPlantData);
        }
        
        internal override void OnAfterEnqueue() {
            OperationQueue.RemoveWhere(x => x.Id == eOperationId.SlpSynchronizeHomeData);
            // Looks for other pending, trackable operations of this same id aimed at the same
            // gateway, and excludes this instance.
            var pendingOperations = OperationQueue.PendingOperationsWhere(op => op.IsTrackable &&
                                                                                op.TargetGateway == TargetGateway &&
                                                                                op.Id == Id && op != this);
            // Only the last match is removed. If two earlier requests A and B are pending, B is
            // dropped and A stays in the queue.
            var last              = pendingOperations.LastOrDefault();
            if (null != last) {
                OperationQueue.RemoveWhere(op => op == last);
            }

            // The new sync is queued after the prunes, so it is not removed by the RemoveWhere
            // above.
            OperationQueue.Enqueue(new SlpSynchronizeHomeDataAsyncOperation(m_appState));
        }
    }
}
