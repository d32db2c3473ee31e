/*
 * Refreshes data for an installation whose WheType is Slp in one fixed order: plant data, bus
 * errors, time programs, settings, then consumption sequences unless statistics are disabled or
 * demo mode is on. Each step is queued on OperationQueue and awaited before the next starts, with
 * cancellation checks between steps.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core
{
    public class SplitLongPipeDataSynchronizationExecutor : DataSynchronizationExecutorBase, IDataSynchronizationExecutor
    {
        public readonly Injectable<ISlpTimeProgService> TimeProgService = new Injectable<ISlpTimeProgService>();

        public async Task Execute(AppStateSnapshot appState, CancellationToken cancellationToken)
        {
            // Any other installation type returns at once, before the token is stored or checked.
            if (appState.WheType != eWheType.Slp)
            {
                return;
            }

            // The service calls below all get CancellationToken.None, so this token is consulted
            // only at the checks between steps.
            m_cancellationToken = cancellationToken;

            var authToken = appState.AuthToken;
            var gatewayId = appState.CurrentGatewayId;

            await _ThrowTaskCanceledExceptionIfNeeded();

            // The lambda argument is passed on to GetSlpData; the later lambdas ignore theirs.
            var plantOperation = new DataSynchronizationTaskAsyncOperation(appState, x => PlantService.@_.GetSlpData(authToken, gatewayId, CacheExpirationPolicy.Default, CancellationToken.None, x, false));
            OperationQueue.@_.Enqueue(plantOperation);
            await plantOperation.Task;

            cancellationToken.ThrowIfCancellationRequested();

            // Bus errors are fetched only when the local database already holds some for this
            // gateway, and this call is awaited directly rather than queued.
            if (Database.@_.BusErrors.Where(gatewayId).Any())
            {
                await PlantService.@_.GetBusErrors(authToken, gatewayId, AppEnvironment.@_.SystemCulture, CacheExpirationPolicy.Default, CancellationToken.None);
            }

            await _ThrowTaskCanceledExceptionIfNeeded();

            {
                var operation = new DataSynchronizationTaskAsyncOperation(appState, x => TimeProgService.@_.GetTimeProg(authToken, gatewayId, CacheExpirationPolicy.Default, CancellationToken.None));
                OperationQueue.@_.Enqueue(operation);
                await operation.Task;
            }

            await _ThrowTaskCanceledExceptionIfNeeded();

            {
                var operation = new DataSynchronizationTaskAsyncOperation(appState, x => PlantService.@_.GetSettings(authToken, gatewayId, CacheExpirationPolicy.Default, CancellationToken.None));
                OperationQueue.@_.Enqueue(operation);
                await operation.Task;
            }

            // When this returns, plant data, time programs and settings have already been fetched.
            if (appState.AppOptions.StatisticsDisabled || appState.DemoMode)
            {
                return;
            }

            await _ThrowTaskCanceledExceptionIfNeeded();

            {
                var operation = new DataSynchronizationTaskAsyncOperation(appState, x => ReportService.@_.ConsKwhSequences(authToken, gatewayId, CacheExpirationPolicy.Default, CancellationToken.None));
                OperationQueue.@_.Enqueue(operation);
                await operation.Task;
            }
        }
    }
}
