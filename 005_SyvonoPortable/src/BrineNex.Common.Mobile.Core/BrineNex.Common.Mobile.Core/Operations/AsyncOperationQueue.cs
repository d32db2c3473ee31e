/*
 * Runs queued asynchronous operations one at a time, in the order they were added, on a single
 * long-running background loop. Enqueue adds each operation to the pending list from a thread-pool
 * task and wakes the loop. The loop waits on the m_operations monitor, takes the first entry
 * without removing it, runs it through the injected runner, and removes it when done. A failed,
 * uncancelled run undoes every pending entry and drops all but the current one. Every lock in the
 * class uses m_operations, which also serves as the monitor for Wait and PulseAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Analitics;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core.Operations
{
   public class AsyncOperationQueue : DisposableObject, IAsyncOperationQueue
   {
      /// <summary>
      /// Set while an operation is being run; the loop's wait condition checks it together with the
      /// list count.
      /// </summary>
      private bool m_processing;
      private AsyncOperationBase m_currentOperation;
      private bool m_quit;
      /// <summary>
      /// True from Start until the loop sees m_quit at the end of an iteration, so Start never
      /// launches a second loop.
      /// </summary>
      private bool m_running;

      public readonly Injectable<IAsyncOperationRunner> AsyncOperationRunner = new Injectable<IAsyncOperationRunner>();
      /// <summary>
      /// Holds operation and callback pairs between Enqueue and the task that adds them to
      /// m_operations.
      /// </summary>
      private readonly Queue<Tuple<AsyncOperationBase, Action>> m_tmpQueue = new Queue<Tuple<AsyncOperationBase, Action>>();
      private readonly List<AsyncOperationBase> m_operations = new List<AsyncOperationBase>();
      private readonly LazyInjectable<ReadOnlyAppState> m_appState = new LazyInjectable<ReadOnlyAppState>();

      public AsyncOperationQueue ()
      {
         // Queuing any operation other than a data synchronization task cancels and removes
         // pending or running data synchronization tasks.
         OperationQueued += _Handle_Self_OperationQueued;
      }

      private void _Handle_Self_OperationQueued (object sender, EventArgs<AsyncOperationBase> e)
      {
         if (e.Value is DataSynchronizationTaskAsyncOperation) return;

         RemoveWhere(op => op is DataSynchronizationTaskAsyncOperation);
      }

      private async void _Process ( )
      {
         Logger.WriteDebug("AsyncOperationQueue processing started");

         AsyncOperationBase previousOperation = null;

         do
         {
            AsyncOperationBase operation;

            lock (m_operations)
            {
               while (!m_quit && (m_operations.Count == 0 || m_processing)) Monitor.Wait(m_operations);
               // In a do-while, continue jumps to the condition; _ExitIfQuit then returns true and
               // the loop ends.
               if (m_quit) continue;

               m_processing = true;
               // The operation stays in m_operations while it runs, so PendingOperations and
               // RemoveWhere still see it; m_currentOperation marks it.
               operation = m_operations.First();
               m_currentOperation = operation;
            }

            // Passes the operation finished in the previous iteration, or null on the first one.
            operation.PreviousOperation.TryInitialize(previousOperation);
            await operation.DelayIfRequired();
            await AsyncOperationRunner._.RunAsync(operation);

            // Example: with [A, B, C] pending and A failing, Undo runs on C, B, then A; B and C
            // are removed, and A is removed below.
            if (operation.Cancelled == false && operation.Result.Success == false)
            {
               lock (m_operations)
               {
                  m_operations.AsEnumerable().Reverse().Each(op => op.Undo());
                  m_operations.RemoveWhere(op => op != m_currentOperation);
               }
            }

            lock (m_operations)
            {
               if (m_operations.Any())
               {
                  // The index is -1 when RemoveWhere or CancelPendingOperations already removed
                  // the current operation while it ran.
                  int index = m_operations.AsEnumerable().IndexOf(op => op == m_currentOperation);
                  if (index >= 0) m_operations.RemoveAt(index);
                  m_currentOperation = null;
                  _RaisePendingOperationsChangedAsync();
               }
            }

            // m_processing is cleared outside the lock; PulseAll then wakes the loop's wait and
            // any other waiters.
            m_processing = false;
            lock (m_operations) Monitor.PulseAll(m_operations);

            previousOperation = operation;

            // Only trackable operations update LastCompletedOperation and raise
            // OperationCompleted, on the loop's thread and outside the lock.
            if (operation.IsTrackable)
            {
               LastCompletedOperation = operation;
               var eh = OperationCompleted;
               if (eh != null) eh(this, new EventArgs<AsyncOperationBase>(operation));
            }
         }
         while (!_ExitIfQuit());

         Logger.WriteDebug("AsyncOperationQueue processing stopped");
      }

      /// <summary>
      /// m_running is cleared under the same lock Start uses. If Start resets m_quit before this
      /// check, the existing loop keeps going.
      /// </summary>
      private bool _ExitIfQuit()
      {
         lock (m_operations)
         {
            if (m_quit) m_running = false;
            return m_quit;
         }
      }

      /// <summary>
      /// Handlers run on a separate task, so they never execute inside a lock held by the caller.
      /// </summary>
      private void _RaisePendingOperationsChangedAsync()
      {
         Task.Factory.StartNew(() =>
         {
            EventHandler eh = PendingOperationsChanged;
            if (eh != null) eh(this, EventArgs.Empty);
         });
      }

      /// <summary>
      /// Synchronization and generic delegate operations return false and are not reported to
      /// analytics.
      /// </summary>
      private static bool _LogOperation ( eOperationId operation )
      {
         switch ( operation )
         {
            case eOperationId.SynchronizeHomeData:
            case eOperationId.SynchronizeTimeProgData:
            case eOperationId.DataSynchronizationTask:
            case eOperationId.SeSynchronizeHomeData:
            case eOperationId.MedSynchronizeHomeData:
            case eOperationId.SlpSynchronizeHomeData:
            case eOperationId.SlpSynchronizeTimeProgData:
            case eOperationId.GenericDelegate:
               return false;
            default :
               return true;
         }      
      }

      private void _LogEvent ( AsyncOperationBase operation )
      {
         if (!_LogOperation(operation.Id)) return;
         // Nothing is logged in demo mode.
         if (m_appState.Value.DemoMode) return;

         var eventName = operation.Id.ToString().SpaceCamelCases().ToLowerInvariant().Replace(" ", "_");
         AnalyticsService.Current.LogEvent(eventName);
      }

      /// <summary>
      /// Cancels every entry, including the running one, but removes only those whose Cancelled
      /// flag is then true. The change event is raised even when nothing was removed.
      /// </summary>
      public void CancelPendingOperations()
      {
         lock (m_operations)
         {
            m_operations.Each(x => x.Cancel());
            m_operations.RemoveWhere(x => x.Cancelled);
            _RaisePendingOperationsChangedAsync();
         }
      }

      public IEnumerable<AsyncOperationBase> PendingOperations ( )
      {
         // Returns a copy, so callers can enumerate it without holding the lock.
         lock ( m_operations ) return m_operations.ToArray();
      }

      public AsyncOperationBase LastCompletedOperation { get; private set; }

      public event EventHandler<EventArgs<AsyncOperationBase>> OperationCompleted;

      /// <summary>
      /// Returns before the operation is in the list. onCompleted runs afterwards on a pool thread
      /// while the lock is held.
      /// </summary>
      public void Enqueue(AsyncOperationBase operation, Action onCompleted)
      {
         Check.That<PreCondition>().WithId("150123083705").IsNotNull(operation);

         this._LogEvent(operation);

         // Each task dequeues the head of m_tmpQueue, not its own pair, so operations enter
         // m_operations in call order whatever order the tasks acquire the lock in.
         lock ( m_operations ) m_tmpQueue.Enqueue(Tuple.Create(operation, onCompleted));

         var stopwatch = new UtilsLite.Diagnostics.Stopwatch();
         stopwatch.Start();
         Task.Run(() =>
         {
            lock ( m_operations )
            {
               stopwatch.Stop();

               var tmp = m_tmpQueue.Dequeue();
               var op = tmp.Item1;
               var handler = tmp.Item2;

               op.OnBeforeEnqueue();
               m_operations.Add(op);
               op.OnAfterEnqueue();

               StringBuilder sb = new StringBuilder();
               sb.AppendLine("AsyncOperationQueue content:");
               m_operations.Each(o => sb.AppendLine(o.ToString()));
               Logger.WriteDebug(sb.ToString());

               var eh = OperationQueued;
               // Raised while the lock is held. The self-handler's RemoveWhere re-enters the same
               // monitor, which Monitor allows.
               if (eh != null) eh(this, op);

               _RaisePendingOperationsChangedAsync();

               Monitor.PulseAll(m_operations);

               if (handler != null) handler();
            }
         });
      }

      public void Enqueue ( AsyncOperationBase operation )
      {
         Enqueue(operation, null);
      }

      public event EventHandler PendingOperationsChanged;
      public event EventHandler<EventArgs<AsyncOperationBase>> OperationQueued;

      /// <summary>
      /// The running operation is removed if Cancel leaves it Cancelled; other matches must also be
      /// IsCancellable. Returns the removed operations, which may be none.
      /// </summary>
      public IList<AsyncOperationBase> RemoveWhere(Func<AsyncOperationBase, bool> predicate)
      {
         Check.That<PreCondition>().WithId("150831100611").IsNotNull(predicate);

         var removeList = new List<AsyncOperationBase>();

         lock (m_operations)
         {
            var currentOp = m_currentOperation;
            if (currentOp != null && predicate(currentOp))
            {
               currentOp.Cancel();

               if (currentOp.Cancelled)
               {
                  removeList.Add(currentOp);
               }
            }

            m_operations
               .Where( op => op != m_currentOperation && predicate(op))
               .ToArray().Each(op =>
               {
                  if (op.IsCancellable)
                  {
                     op.Cancel();

                     if (op.Cancelled)
                     {
                        removeList.Add(op);
                     }
                  }
               });

            foreach (var op in removeList)
            {
               m_operations.Remove(op);
            }

            if (removeList.Any())
            {
               _RaisePendingOperationsChangedAsync();
            }

         }

         return removeList;
      }

      /// <summary>
      /// Calling Start again is harmless. It still clears m_quit, which cancels a Stop the loop has
      /// not acted on yet.
      /// </summary>
      public void Start ( )
      {
         lock ( m_operations )
         {
            m_quit = false;
            if (m_running) return;
            m_running = true;
            Task.Factory.StartNew(_Process, TaskCreationOptions.LongRunning);
         }
      }

      /// <summary>
      /// Does not interrupt a running operation; the loop exits after that operation finishes, or
      /// at once if it is waiting.
      /// </summary>
      public void Stop ( )
      {
         lock ( m_operations )
         {
            m_quit = true;
            Monitor.PulseAll(m_operations);
         }
      }

      public bool Running
      {
         get { return m_running; }
      }

      public bool AnyPendingOperations()
      {
         lock (m_operations) return m_operations.Any();
      }

      public bool AnyPendingOperations(Func<AsyncOperationBase, bool> predicate)
      {
         Check.That<PreCondition>().WithId("160505060847").IsNotNull(predicate);

         lock (m_operations) return m_operations.Any(predicate);
      }

      public IList<AsyncOperationBase> PendingOperationsWhere(Func<AsyncOperationBase, bool> predicate)
      {
         Check.That<PreCondition>().WithId("170620174419").IsNotNull(predicate);

         lock (m_operations) return m_operations.Where(predicate).ToArray();
      }

      protected override void _DoDispose ( bool disposing )
      {
         if (disposing)
         {
            CancelPendingOperations();
            // m_quit is set without a pulse, so a loop blocked in Wait sees it only on the next
            // PulseAll.
            m_quit = true;
         }
      }

   }
}
