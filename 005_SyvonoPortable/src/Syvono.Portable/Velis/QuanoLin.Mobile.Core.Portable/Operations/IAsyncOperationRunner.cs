/*
 * Declares a component that runs one asynchronous operation as an awaitable task.
 */
using System.Threading.Tasks;

namespace QuanoLin.Mobile.Core.Operations
{
  public interface IAsyncOperationRunner
  {
    Task RunAsync(AsyncOperationBase operation);
  }
}
