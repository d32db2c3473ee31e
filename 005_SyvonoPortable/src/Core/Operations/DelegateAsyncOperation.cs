/*
 * Runs a caller-supplied async delegate as an operation. When run, _DoRunAsync awaits the
 * delegate, passing the operation itself, and stores the returned value or any exception it
 * throws. Afterwards, callers read Result and Tag, and can call ThrowExceptionIfAny to raise a
 * captured failure again.
 */
using System;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Core.Operations
{
    public class DelegateAsyncOperation<TResult> : AsyncOperationBase
    {
        private readonly object m_tag;
        private readonly Func<AsyncOperationBase, Task<TResult>> m_taskFunc;
        private readonly bool m_hasTargetZone;
        private readonly bool m_isTrackable;

        private TResult m_result;
        private Exception m_exception;

        public DelegateAsyncOperation(AppStateSnapshot appState, object tag, Func<AsyncOperationBase, Task<TResult>> taskFunc, bool hasTargetZone = false, bool isTrackable = false)
            : base(eOperationId.GenericDelegate, appState)
        {
            Check.That<PreCondition>()
                .WithId("191004130643").IsNotNull(taskFunc)
                .WithId("191004130646").IsNotNull(tag);

            m_tag = tag;
            m_taskFunc = taskFunc;
            m_hasTargetZone = hasTargetZone;
            m_isTrackable = isTrackable;
        }

        protected override async Task<IResultInfo<Null>> _DoRunAsync()
        {
            try
            {
                m_result = await m_taskFunc(this);
            }
            catch (Exception ex)
            {
                // The exception is kept before it is rethrown, so the failure still propagates out
                // of the run and can later be raised again through ThrowExceptionIfAny.
                m_exception = ex;
                ex.PreserveStackTrace();
                throw;
            }

            return ResultInfo.Success();
        }

        public override bool IsTrackable => m_isTrackable;

        /// <summary>
        /// Holds default(TResult) until the delegate completes without throwing.
        /// </summary>
        public TResult Result => m_result;

        public object Tag => m_tag;

        public void ThrowExceptionIfAny()
        {
            // Does nothing if the run succeeded or has not run yet.
            if (m_exception != null)
            {
                throw m_exception;
            }
        }
    }
}
