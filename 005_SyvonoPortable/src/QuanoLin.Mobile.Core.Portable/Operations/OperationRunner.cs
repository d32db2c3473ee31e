/*
 * Implements IAsyncOperationRunner by calling the operation's own RunAsync and returning its task.
 */
using System.Threading.Tasks;

namespace QuanoLin.Mobile.Core.Operations
{
    public class AsyncOperationRunner : IAsyncOperationRunner
    {
        public Task RunAsync(AsyncOperationBase operation)
        {
            return operation.RunAsync();
        }
    }
}
