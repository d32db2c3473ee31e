/*
 * Refreshes the data for a SuperEff gateway by queueing a fixed sequence of fetch operations and
 * awaiting each one before starting the next. Each step uses the auth token and gateway id taken
 * from the snapshot and checks for cancellation between steps. The services get
 * CancellationToken.None, so a fetch that has started runs to the end. Bus errors are fetched
 * again only when the database already holds some for the gateway, and consumption sequences only
 * when statistics are on and demo mode is off.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using UtilsLite.Patterns;

using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Core.Services;
using CachePolicies = QuanoLin.Mobile.Core.Services.CachePolicies;

namespace QuanoLin.Mobile.Core
{
	public class SuperEffDataSynchronizationExecutor : DataSynchronizationExecutorBase, IDataSynchronizationExecutor
	{
		public readonly Injectable<ITimeProgService> TimeProgService = new Injectable<ITimeProgService>();

		public async Task Execute(AppStateSnapshot appState, CancellationToken cancellationToken)
		{
			// Snapshots of any other type return at once and do nothing.
			if (appState.WheType == eWheType.SuperEff)
			{
				// Later steps read this field rather than the parameter.
				m_cancellationToken = cancellationToken;

				var authToken = appState.AuthToken;
				var gatewayId = appState.CurrentGatewayId;

				await _ThrowTaskCanceledExceptionIfNeeded();

				// The operation passes its own argument x on to GetSeData; the later steps ignore
				// that argument.
				var operationQuery = new DataSynchronizationTaskAsyncOperation(appState, x => PlantService.Value.GetSeData(authToken,
					gatewayId, CachePolicies.CacheExpirationPolicy.Default, CancellationToken.None, x));
				OperationQueue.Value.Enqueue(operationQuery);

				await operationQuery.Task;
				m_cancellationToken.ThrowIfCancellationRequested();

				// Bus errors are fetched directly, not through the queue, and only when some are
				// already stored for this gateway.
				if (Database.Value.BusErrors.Where(gatewayId).Any())
				{
					var res = await PlantService.Value.GetBusErrors(authToken, gatewayId, AppEnvironment.Value.SystemCulture,
						CachePolicies.CacheExpirationPolicy.Default, CancellationToken.None);
				}

				await _ThrowTaskCanceledExceptionIfNeeded();

				operationQuery = new DataSynchronizationTaskAsyncOperation(appState, x => TimeProgService.Value.GetTimeProg(authToken,
					gatewayId, CachePolicies.CacheExpirationPolicy.Default, CancellationToken.None));
				OperationQueue.Value.Enqueue(operationQuery);
				await operationQuery.Task;

				await _ThrowTaskCanceledExceptionIfNeeded();

				operationQuery = new DataSynchronizationTaskAsyncOperation(appState, x => PlantService.Value.GetSettings(authToken,
					gatewayId, CachePolicies.CacheExpirationPolicy.Default, CancellationToken.None));
				OperationQueue.Value.Enqueue(operationQuery);
				await operationQuery.Task;

				await _ThrowTaskCanceledExceptionIfNeeded();

				operationQuery = new DataSynchronizationTaskAsyncOperation(appState, x => PlantService.Value.GetFuncStepItems(authToken,
					gatewayId, CachePolicies.CacheExpirationPolicy.Default, CancellationToken.None));
				OperationQueue.Value.Enqueue(operationQuery);
				await operationQuery.Task;

				if (!appState.AppOptions.StatisticsDisabled)
				{
					if (!appState.DemoMode)
					{
						await _ThrowTaskCanceledExceptionIfNeeded();

						operationQuery = new DataSynchronizationTaskAsyncOperation(appState, x => ReportService.Value.ConsKwhSequences(authToken,
							gatewayId, CachePolicies.CacheExpirationPolicy.Default, CancellationToken.None));
						OperationQueue.Value.Enqueue(operationQuery);
						await operationQuery.Task;
					}
				}
			}
		}
	}
}
