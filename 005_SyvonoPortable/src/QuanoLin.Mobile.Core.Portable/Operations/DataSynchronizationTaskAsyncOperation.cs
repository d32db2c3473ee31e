/*
 * Runs a caller-supplied delegate as the data synchronization operation. The delegate is passed
 * the operation itself, so it can use the operation's services and helpers such as
 * DelayIfRequired. The base RunAsync handles faults and cancellation, and the operation is marked
 * untracked.
 */
using System;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Core.Operations
{
    public class DataSynchronizationTaskAsyncOperation : AsyncOperationBase
    {
        private readonly Func<AsyncOperationBase, Task> m_task;

        public DataSynchronizationTaskAsyncOperation(
            AppStateSnapshot appState,
            Func<AsyncOperationBase, Task> task)
            : base(eOperationId.DataSynchronizationTask, appState)
        {
            Check.That<PreCondition>().WithId("160504214108").IsNotNull(task);

            m_task = task;
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            // Success is reported only once the delegate's task completes without throwing.
            await m_task(this);
            return ResultInfo.Success();
        }

        public override bool IsTrackable
        {
            get
            {
                return false;
            }
        }
    }
}
