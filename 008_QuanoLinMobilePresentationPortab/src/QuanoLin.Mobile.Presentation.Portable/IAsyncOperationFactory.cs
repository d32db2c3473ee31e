/*
 * Builds an AsyncOperationBase from a cancellation token and loosely typed arguments whose meaning
 * each implementer defines.
 */
using System.Threading;
using QuanoLin.Mobile.Core.Operations;

namespace QuanoLin.Mobile.Presentation
{
    public interface IAsyncOperationFactory
    {
        AsyncOperationBase CreateAsyncOperation(CancellationToken cancellationToken, params object[] args);
    }
}
