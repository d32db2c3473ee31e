/*
 * Base for queued asynchronous operations. A subclass supplies the work in _DoRunAsync, and
 * RunAsync wraps it with logging, exception handling and a completion task that callers watch
 * through Task. Cancel and the start of RunAsync share a lock, so a cancel either stops the
 * operation before it starts or is ignored once it has started. Each instance gets a process-wide
 * sequence number and targets the gateway held in its app state snapshot, which RemoveFromQueue
 * uses to drop matching queued operations. Services such as the queue, database, clock and
 * predictors are reached through Injectable fields.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using System.Collections.Generic;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite.Patterns;
using UtilsLite.Threading;

namespace QuanoLin.Mobile.Core.Operations
{
    public abstract class AsyncOperationBase : InjectableBase
    {
        #region Static Members

        /// <summary>
        /// Shared by all instances and changed only through Interlocked, so concurrent constructors
        /// get distinct numbers.
        /// </summary>
        private static int ms_counter;

        #endregion
        #region Instance Members


        private readonly int m_sequenceNo;

        protected readonly eOperationId m_id;
        protected readonly AppStateSnapshot m_appState;

        protected AsyncOperationBase(eOperationId id, AppStateSnapshot appState)
        {
            // Rejects an id that is not a defined eOperationId member, and a null snapshot.
            Check.That<PreCondition>().WithId("150123083436").IsTrue(EnumHelper<eOperationId>.Contains(id))
                 .WithId("170605155940").IsNotNull(appState);

            m_id = id;
            m_appState = appState;
            // Starts as success, so the operation reads as successful until RunAsync stores
            // another result.
            Result = ResultInfo.Success();
            // The first instance gets 1, the next 2, and so on, giving a creation order that holds
            // across threads.
            m_sequenceNo = Interlocked.Increment(ref ms_counter);
        }

        /// <summary>
        /// Makes the cancel check in Cancel and the start of RunAsync atomic with respect to each
        /// other.
        /// </summary>
        private readonly object m_cancelLocker = new object();

        protected readonly CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();
        private readonly TaskCompletionSource<Null> m_completionSource = new TaskCompletionSource<Null>();

        internal void Cancel()
        {
            // The request is recorded even when it is refused, so callers can see that a cancel
            // was asked for after the operation began.
            lock (m_cancelLocker)
            {
                CancelRequested = true;
                if (!IsCancellable)
                {
                    return;
                }

                Logger.WriteDebug("\"{0}\" operation cancelled".FormatMe(m_id));

                Cancelled = true;

                // On the main thread the token is signalled from a thread-pool task rather than
                // inline, so callbacks registered on the token do not run on the main thread.
                if (ThreadHelper.IsOnMainThread)
                {
                    Task.Run(() => m_cancellationTokenSource.Cancel());
                }
            }
        }

        protected readonly SettableOnce<AsyncOperationBase> m_previousOperation = new SettableOnce<AsyncOperationBase>();

        private bool m_isCancellable = true;

        public async Task RunAsync()
        {
            lock (m_cancelLocker)
            {
                // A cancel might have been issued before this method has ever got a chance to  run
                if (Cancelled)
                {
                    // Awaiters of Task see it cancelled, and _DoRunAsync is never called.
                    m_completionSource.SetCanceled();
                    Completed = true;
                    return;
                }

                // Do not honour any later cancel request, because once we start, there is no turning back
                m_isCancellable = false;
            }

            Logger.WriteDebug("Start {0} async operation".FormatMe(m_id));

            Task<IResultInfo<Null>> t = _DoRunAsync();
            try
            {
                try
                {
                    Result = await t;
                    m_completionSource.SetResult(Null.Instance);
                }
                catch (TaskCanceledException)
                {
                    // A cancellation thrown by the subclass work marks the operation cancelled
                    // rather than failed, and it is not passed to ExceptionManager.
                    Cancelled = true;
                    m_completionSource.SetCanceled();
                }
                catch (System.Exception ex)
                {
                    // Any other failure is kept on Exception, reported, turned into a failure
                    // Result and passed on to awaiters of Task.
                    Exception = ex;
                    ExceptionManager.Manage(ex);
                    Result = ResultInfo.Failure();
                    m_completionSource.SetException(ex);
                }
            }
            finally
            {
                // Set on every exit from the run, including the failure and cancellation paths.
                Completed = true;

                Logger.WriteDebug("End {0} async operation".FormatMe(m_id));
            }
        }

        /// <summary>
        /// The subclass work; the result it returns becomes Result.
        /// </summary>
        protected abstract Task<IResultInfo<Null>> _DoRunAsync();

        internal virtual void OnBeforeEnqueue()
        {
        }

        internal virtual void OnAfterEnqueue()
        {
        }

        internal virtual void Undo()
        {
        }

        #endregion

        internal SettableOnce<AsyncOperationBase> PreviousOperation {  get { return m_previousOperation; } }
        public virtual bool ShowProgressFeedback { get { return false; } }

        public bool IsCancellable { get { return m_isCancellable; } }
        public virtual bool IsTrackable { get { return true; } }
        public IResultInfo<Null> Result { get; private set; }
        public bool Completed { get; private set; }
        public bool Cancelled { get; private set; }
        public bool CancelRequested { get; private set; }
        public Exception Exception { get; private set; }
        public eOperationId Id { get { return m_id; } }
        public override string ToString()
        {
            return m_id.ToString();
        }

        /// <summary>
        /// Finishes once RunAsync ends: with success, as cancelled, or faulted with the caught
        /// exception.
        /// </summary>
        public Task Task { get { return m_completionSource.Task; } }

        public string TargetGateway
        {
            get
            {
                return m_appState.CurrentGatewayId;
            }
        }

        public int SequenceNo
        {
            get
            {
                return m_sequenceNo;
            }
        }

        /// <summary>
        /// Removes queued operations that have the given id and target the same gateway as this
        /// one. The id must be a defined eOperationId member.
        /// </summary>
        public IList<AsyncOperationBase> RemoveFromQueue(eOperationId operation)
        {
            Check.That<PreCondition>().WithId("161219143241").IsTrue(EnumHelper<eOperationId>.Contains(operation));
            return OperationQueue.RemoveWhere(x => x.Id == operation && x.TargetGateway == TargetGateway);
        }

        /// <summary>
        /// Waits for RunDelay when it is set. Cancelling the token ends the wait early and marks
        /// the operation cancelled instead of throwing.
        /// </summary>
        public async Task DelayIfRequired()
        {
            if (RunDelay != null)
            {
                try
                {
                    await Task.Delay(RunDelay.Value, m_cancellationTokenSource.Token);
                }
                catch (TaskCanceledException)
                {
                    Cancelled = true;
                }
            }
        }


        /// <summary>
        /// Each service property reads through the matching Injectable field below.
        /// </summary>
        public IAsyncOperationQueue OperationQueue { get { return InjectOperationQueue._; } }
        public IDatabase Database { get { return InjectDatabase._; } }
        public IClock Clock { get { return InjectClock._; } }

        public IPredictor Predictor { get { return InjectPredictor._; } }
        public ISePredictor SePredictor { get { return InjectSePredictor._; } }
        public IMedPredictor MedPredictor { get { return InjectMedPredictor._; } }
        public ISlpPredictor SlpPredictor { get { return InjectSlpPredictor._; } }

        public ICoreObjMapper CoreObjMapper { get { return InjectCoreObjMapper._; } }

        public readonly Injectable<IAsyncOperationQueue> InjectOperationQueue = new Injectable<IAsyncOperationQueue>();
        public readonly Injectable<IDatabase> InjectDatabase = new Injectable<IDatabase>();
        public readonly Injectable<IClock> InjectClock = new Injectable<IClock>();
        public readonly Injectable<IPredictor> InjectPredictor = new Injectable<IPredictor>();
        public readonly Injectable<ISePredictor> InjectSePredictor = new Injectable<ISePredictor>();
        public readonly Injectable<IMedPredictor> InjectMedPredictor = new Injectable<IMedPredictor>();
        public readonly Injectable<ISlpPredictor> InjectSlpPredictor = new Injectable<ISlpPredictor>();
        public readonly Injectable<ICoreObjMapper> InjectCoreObjMapper = new Injectable<ICoreObjMapper>();


        /// <summary>
        /// When null, DelayIfRequired returns without waiting.
        /// </summary>
        public TimeSpan? RunDelay { get; set; }
    }
}
