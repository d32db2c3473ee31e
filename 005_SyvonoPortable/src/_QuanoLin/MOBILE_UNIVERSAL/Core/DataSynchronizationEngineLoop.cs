/*
 * Runs a background loop that waits three seconds, takes an app state snapshot and, when the user
 * is authenticated and a gateway is selected, runs each injected executor in turn with that
 * snapshot. One cancellation token, created with the object, is shared by the delay and every
 * executor, and disposing the object cancels it to end the loop. Run must be called before
 * dispose, and AppState and Executors must be injected before the first cycle.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core
{
    public class DataSynchronizationEngineLoop : DisposableObject, IDataSynchronizationEngineLoop
    {
        private readonly CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();
        private readonly CancellationToken m_cancellationToken;
        public readonly InjectableList<IDataSynchronizationExecutor> Executors = new InjectableList<IDataSynchronizationExecutor>();
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();

        public DataSynchronizationEngineLoop()
        {
            m_cancellationToken = m_cancellationTokenSource.Token;
        }

        // ################ METODOS PUBLICOS ################ //

        public void Run()
        {
            Check.That<PreCondition>().WithId("710201000644").IsTrue(!Disposed);
            Logger.WriteDebug("DataSynchronizationEngineLoop running");
            // StartNew with an async lambda completes at the lambda's first await, so Run returns
            // at once and LongRunning covers only the start; after that the loop continues on pool
            // threads.
            Task.Factory.StartNew(
                async () =>
                {
                    while (!m_cancellationToken.IsCancellationRequested)
                    {
                        // The delay comes first, so the first sync happens three seconds after
                        // Run; a cancel during the delay throws out of the lambda and skips the
                        // exit log.
                        await Task.Delay(3000, m_cancellationToken);
                        var appStateSnapshot = AppState.Value.TakeSnapshot();
                        var currentGateway = appStateSnapshot.CurrentGatewayId;
                        // While signed out or with a null or blank gateway id no executor runs,
                        // and the loop simply waits for the next cycle.
                        if (appStateSnapshot.AuthToken.Authenticated && !currentGateway.IsNullOrBlank(true))
                            foreach (var executor in Executors.Value)
                            {
                                try
                                {
                                    // Executors are awaited one at a time in list order, so a slow
                                    // one holds up the rest and the next cycle.
                                    await executor.Execute(appStateSnapshot, m_cancellationToken);
                                }
                                catch (OperationCanceledException)
                                {
                                    // ignored
                                }
                                catch (MissingPlantException ex)
                                {
                                    ExceptionManager.Manage(ex);
                                }
                                catch (Exception ex)
                                {
                                    ExceptionManager.Manage(ex);
                                }
                            }
                    }
                    Logger.WriteDebug("DataSynchronizationEngineLoop exited");
                },
                m_cancellationToken,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        // ################ IMPLEMENTACION DE DisposableObject ################ //

        protected override void _DoDispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelling stops the loop at its next delay or token check.
                if (!Disposed)
                    m_cancellationTokenSource.Cancel();
            }
        }
    }
}
