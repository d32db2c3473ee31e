/*
 * Checks whether the server has caught up with the locally predicted plant data. OnBeforeEnqueue
 * clones the cached plant data as the expected state. When a change operation queues this sync
 * from its OnAfterEnqueue, that clone holds the change and its prediction. _DoRunAsync fetches
 * fresh data and compares On, the two temperatures, the holiday date, OperativeMode and PlantMode
 * in that order. The first field that differs is logged as a warning and the run returns Failure.
 * Success means all of these fields match.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations {
    public class SlpSynchronizeHomeDataAsyncOperation : AsyncOperationBase {

        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();

        /// <summary>
        /// Expected plant state, set in OnBeforeEnqueue; _DoRunAsync reads it without a null check,
        /// so that hook must run first.
        /// </summary>
        private SlpPlantData m_expected;

        internal SlpSynchronizeHomeDataAsyncOperation(AppStateSnapshot appState) : base(eOperationId.SlpSynchronizeHomeData, appState) {
            this.WithDefaultRunDelay();
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync() {
            var ct = m_cancellationTokenSource.Token;
            // AlwaysExpired forces a fetch instead of a cached answer, and this operation is
            // passed along with isFirstRoundTrip set to false.
            var newPlantDataResult = await PlantService._.GetSlpData(m_appState.AuthToken,
                                                                     m_appState.CurrentGatewayId,
                                                                     CacheExpirationPolicy.AlwaysExpired,
                                                                     ct,
                                                                     this,
                                                                     isFirstRoundTrip: false);
            if (!newPlantDataResult.Success) return ResultInfo.Failure();

            
            // A cancellation between checks throws OperationCanceledException rather than
            // returning Failure.
            ct.ThrowIfCancellationRequested();
            var newPlantData = newPlantDataResult.Result;
            if (newPlantData.On != m_expected.On) {
                Logger.WriteWarning("\"SlpPlantData.On\" is different from the expected value");

                return ResultInfo.Failure();
            }

            ct.ThrowIfCancellationRequested();
            if (newPlantData.ComfortTemperature != m_expected.ComfortTemperature) {
                Logger.WriteWarning("\"SlpPlantData.ComfortTemperature\" is different from the expected value");

                return ResultInfo.Failure();
            }

            ct.ThrowIfCancellationRequested();
            if (newPlantData.ReducedTemperature != m_expected.ReducedTemperature) {
                Logger.WriteWarning("\"SlpPlantData.ReducedTemperature\" is different from the expected value");

                return ResultInfo.Failure();
            }

            ct.ThrowIfCancellationRequested();
            // Only the calendar date is compared, so 10:00 and 18:30 on the same day count as
            // equal.
            var newHolidayDateOnly = newPlantData.HolidayUntil.ValueOrDefault().Date;
            var expectedHolidayDateOnly = m_expected.HolidayUntil.ValueOrDefault().Date;
            if (newHolidayDateOnly != expectedHolidayDateOnly) {
                Logger.WriteWarning("\"SlpPlantData.HolidayUntil\" is different from the expected value");

                return ResultInfo.Failure();
            }

            ct.ThrowIfCancellationRequested();
            if (newPlantData.OperativeMode != m_expected.OperativeMode) {
                Logger.WriteWarning("\"SlpPlantData.OperativeMode\" is different from the expected value");

                return ResultInfo.Failure();
            }

            ct.ThrowIfCancellationRequested();
            if (newPlantData.PlantMode != m_expected.PlantMode) {
                Logger.WriteWarning("\"SlpPlantData.PlantMode\" is different from the expected value");

                return ResultInfo.Failure();
            }

            return ResultInfo.Success();
        }
        

        internal override void OnBeforeEnqueue() {
            var existingData = Database.SlpPlantData.Get(m_appState.CurrentGatewayId);
            // Cloning keeps the expectation fixed even if the cached data is changed later, before
            // this run.
            m_expected = existingData.CloneMe();
        }
    }
}
