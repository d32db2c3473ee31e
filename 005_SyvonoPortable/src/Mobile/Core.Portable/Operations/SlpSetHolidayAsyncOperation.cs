/*
 * Sets or clears the holiday end date of the current gateway's plant as a queued operation that
 * updates the local database first. OnBeforeEnqueue stores the new date together with the
 * predicted data and keeps the old data for Undo. _DoRunAsync sends the new date and the old date
 * to the proxy. OnAfterEnqueue replaces any waiting sync with a new one.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations {
    public class SlpSetHolidayAsyncOperation : AsyncOperationBase {

        public readonly         Injectable<ISlpPlantDataProxy> PlantDataProxy = new Injectable<ISlpPlantDataProxy>();

        /// <summary>
        /// Requested holiday end; null is passed unchanged to both the local data and the request.
        /// </summary>
        private readonly        DateTime? m_holidayUntil;
        private Entities.SlpPlantData m_prevPlantData;

        public SlpSetHolidayAsyncOperation(AppStateSnapshot appState, DateTime? holidayUntil)
            : base(eOperationId.SlpSetHoliday, appState) {
            m_holidayUntil = holidayUntil;
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync() {
            var  ct = m_cancellationTokenSource.Token;
            // The old date is read from m_prevPlantData, so OnBeforeEnqueue must have run first,
            // or this line throws.
            var  result = await PlantDataProxy._.SetHoliday(m_appState.AuthToken,
                                                            m_appState.CurrentGatewayId,
                                                            m_holidayUntil,
                                                            m_prevPlantData.HolidayUntil,
                                                            ct);
            if (!result.Success) return ResultInfo.Failure();
            return ResultInfo.Success();
        }

        internal override void OnBeforeEnqueue() {
            var newPlantData = Database.SlpPlantData.Get(m_appState.CurrentGatewayId);
            m_prevPlantData           = newPlantData.Clone();
            // The value is written before prediction, so SlpPredictor.Predict works on the new
            // holiday date.
            newPlantData.HolidayUntil = m_holidayUntil;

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
