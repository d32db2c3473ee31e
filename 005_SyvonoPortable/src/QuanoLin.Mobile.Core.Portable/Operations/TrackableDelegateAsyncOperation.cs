/*
 * Runs a caller-supplied task factory under a given operation id. The factory's result becomes the
 * operation's Result, and the operation is always trackable. The factory is called only when
 * RunAsync starts the work, so nothing is created for an operation cancelled before it starts.
 */
using System;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Core.Operations
{
    public class TrackableDelegateAsyncOperation : AsyncOperationBase
    {
        private readonly Func<Task<IResultInfo<Null>>> m_taskFactory;

        public TrackableDelegateAsyncOperation(
            eOperationId operationId,
            AppStateSnapshot appState,
            Func<Task<IResultInfo<Null>>> taskFactory)
            : base(operationId, appState)
        {
            // Besides the base check that the id is defined, the id must also pass IsValid.
            Check.That<PreCondition>().WithId("170623121805").IsNotNull(taskFactory)
                 .WithId("170623121811").IsTrue(operationId.IsValid());

            m_taskFactory = taskFactory;
        }

        public override bool IsTrackable
        {
            get
            {
                return true;
            }
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            return await m_taskFactory();
        }
    }
}
