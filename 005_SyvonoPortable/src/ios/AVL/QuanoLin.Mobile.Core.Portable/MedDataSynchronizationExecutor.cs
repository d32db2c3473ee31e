/*
 * Refreshes one gateway's cached data, but only when the app state's type is KSB, KSG or KSD; for
 * other types it returns without fetching anything. Each fetch is wrapped in a
 * DataSynchronizationTaskAsyncOperation, put on the shared operation queue and awaited before the
 * next begins, so the steps run in a fixed order: MED data, bus errors, time programs, settings,
 * function step items and, if allowed, consumption sequences. The service calls themselves get
 * CancellationToken.None, so a started fetch is not cut short; the caller's token is only looked
 * at between steps.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core
{
    /// <summary>
    ///     MED data synhronization executor class.
    /// </summary>
    public class MedDataSynchronizationExecutor : DataSynchronizationExecutorBase, IDataSynchronizationExecutor
    {
        #region fields.

        #region public.

        /// <summary>
        ///     Моля, използвай този инжектиран обект при обръщение към мрежовата комуникация към ITimeProgService.
        /// </summary>
        public readonly Injectable<ITimeProgService> TimeProgService = new Injectable<ITimeProgService>();

        #endregion

        #endregion

        #region methods.

        #region public.

        #region implemented.

        #region from IDataSynchronizationExecutor.

        /// <seealso cref="IDataSynchronizationExecutor.Execute" />
        public async Task Execute(AppStateSnapshot appState, CancellationToken cancellationToken)
        {
            if (appState.WheType == eWheType.KSB || appState.WheType == eWheType.KSG || appState.WheType == eWheType.KSD)
            {
                // The token goes into an instance field rather than a local because the
                // cancellation check after the MED data fetch reads it from there.
                m_cancellationToken = cancellationToken;

                // Token and gateway id are copied into locals once, so every queued lambda uses
                // the values from this snapshot.
                var authToken = appState.AuthToken;
                var gatewayId = appState.CurrentGatewayId;
                await _ThrowTaskCanceledExceptionIfNeeded();
                // Only this step forwards the operation's lambda argument to the service call; the
                // other steps ignore it.
                var dataSynchronizationTaskAsyncOperation = new DataSynchronizationTaskAsyncOperation(appState, _ => PlantService.Value.GetMedData(authToken, gatewayId, CacheExpirationPolicy.Default, CancellationToken.None, _));
                OperationQueue.Value.Enqueue(dataSynchronizationTaskAsyncOperation);
                // Awaiting the operation's Task, not just enqueuing it, keeps the steps strictly
                // one after another.
                await dataSynchronizationTaskAsyncOperation.Task;
                m_cancellationToken.ThrowIfCancellationRequested();
                // Bus errors are fetched only when the local database already holds entries for
                // this gateway; with none, this step is skipped. Unlike the other steps, this call
                // is awaited directly and does not go through the queue.
                if (Database.Value.BusErrors.Where(gatewayId).Any())
                {
                    // The system culture is passed along with the usual token, gateway and cache
                    // policy arguments.
                    await PlantService.Value.GetBusErrors(authToken, gatewayId, AppEnvironment.Value.SystemCulture, CacheExpirationPolicy.Default, CancellationToken.None);
                }
                await _ThrowTaskCanceledExceptionIfNeeded();
                dataSynchronizationTaskAsyncOperation = new DataSynchronizationTaskAsyncOperation(appState, _ => TimeProgService.Value.GetTimeProg(authToken, gatewayId, CacheExpirationPolicy.Default, CancellationToken.None));
                OperationQueue.Value.Enqueue(dataSynchronizationTaskAsyncOperation);
                await dataSynchronizationTaskAsyncOperation.Task;
                await _ThrowTaskCanceledExceptionIfNeeded();
                dataSynchronizationTaskAsyncOperation = new DataSynchronizationTaskAsyncOperation(appState, _ => PlantService.Value.GetSettings(authToken, gatewayId, CacheExpirationPolicy.Default, CancellationToken.None));
                OperationQueue.Value.Enqueue(dataSynchronizationTaskAsyncOperation);
                await dataSynchronizationTaskAsyncOperation.Task;
                await _ThrowTaskCanceledExceptionIfNeeded();
                dataSynchronizationTaskAsyncOperation = new DataSynchronizationTaskAsyncOperation(appState, _ => PlantService.Value.GetFuncStepItems(authToken, gatewayId, CacheExpirationPolicy.Default, CancellationToken.None));
                OperationQueue.Value.Enqueue(dataSynchronizationTaskAsyncOperation);
                await dataSynchronizationTaskAsyncOperation.Task;
                // Consumption sequences are fetched only when statistics are not disabled and the
                // app is not in demo mode.
                if (appState.AppOptions.StatisticsDisabled == false && !appState.DemoMode)
                {
                    await _ThrowTaskCanceledExceptionIfNeeded();
                    dataSynchronizationTaskAsyncOperation = new DataSynchronizationTaskAsyncOperation(appState, _ => ReportService.Value.ConsKwhSequences(authToken, gatewayId, CacheExpirationPolicy.Default, CancellationToken.None));
                    OperationQueue.Value.Enqueue(dataSynchronizationTaskAsyncOperation);
                    await dataSynchronizationTaskAsyncOperation.Task;
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
