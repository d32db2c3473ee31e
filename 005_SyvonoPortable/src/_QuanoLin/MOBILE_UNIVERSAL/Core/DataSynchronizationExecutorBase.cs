/*
 * Base for synchronization executors, holding injected services and a helper that lets a running
 * sync give way. The helper throws a cancellation exception when the stored token is cancelled or
 * when the operation queue has pending work, and a caller catching OperationCanceledException,
 * like the engine loop, then moves on.
 */
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core
{
    public abstract class DataSynchronizationExecutorBase
    {
        /// <summary>
        /// Never assigned here; a derived class must store its token before calling the helper,
        /// because the default token never cancels.
        /// </summary>
        protected CancellationToken m_cancellationToken;
        public readonly Injectable<IAsyncOperationQueue> OperationQueue = new Injectable<IAsyncOperationQueue>();
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        public readonly Injectable<IReportService> ReportService = new Injectable<IReportService>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IAppEnvironment> AppEnvironment = new Injectable<IAppEnvironment>();

        protected async Task _ThrowTaskCanceledExceptionIfNeeded()
        {
            m_cancellationToken.ThrowIfCancellationRequested();
            // This pause is itself cancellable and throws TaskCanceledException if the token fires
            // during it, before the queue is checked.
            await Task.Delay(100, m_cancellationToken);
            if (OperationQueue.@_.AnyPendingOperations())
                throw new TaskCanceledException();
        }
    }
}
