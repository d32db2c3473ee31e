/*
 * Async contract: Execute takes an AppStateSnapshot and a CancellationToken and returns a Task.
 */
using System.Threading;
using System.Threading.Tasks;


namespace QuanoLin.Mobile.Core
{
    public interface IDataSynchronizationExecutor
    {
        Task Execute(AppStateSnapshot appState, CancellationToken cancellationToken);
    }
}
