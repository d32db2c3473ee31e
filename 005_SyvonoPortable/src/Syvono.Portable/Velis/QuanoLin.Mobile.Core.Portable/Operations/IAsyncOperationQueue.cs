/*
 * Declares a disposable queue of asynchronous operations. It can be started and stopped, enqueues
 * with an optional completion callback, filters or removes pending operations by predicate, and
 * raises events when operations are queued, completed or the pending set changes.
 */
using System;
using System.Collections.Generic;
using UtilsLite;

namespace QuanoLin.Mobile.Core.Operations
{
  public interface IAsyncOperationQueue : IDisposable
  {
    void CancelPendingOperations();
    IEnumerable<AsyncOperationBase> PendingOperations();
      AsyncOperationBase LastCompletedOperation { get; }
      event EventHandler<EventArgs<AsyncOperationBase>> OperationCompleted;
      void Enqueue(AsyncOperationBase operation);
      /// <summary>
      /// Same as the single-argument overload, plus an action tied to completion of this operation.
      /// </summary>
      void Enqueue(AsyncOperationBase operation, Action onCompleted);
      event EventHandler PendingOperationsChanged;
      /// <summary>
      /// Returns the removed operations as a list.
      /// </summary>
      IList<AsyncOperationBase> RemoveWhere(Func<AsyncOperationBase, bool> predicate);
      void Start();
      void Stop();
      bool Running { get; }
      bool AnyPendingOperations();
      bool AnyPendingOperations(Func<AsyncOperationBase, bool> predicate);
      IList<AsyncOperationBase> PendingOperationsWhere(Func<AsyncOperationBase, bool> predicate);
      event EventHandler<EventArgs<AsyncOperationBase>> OperationQueued;
    }
}
