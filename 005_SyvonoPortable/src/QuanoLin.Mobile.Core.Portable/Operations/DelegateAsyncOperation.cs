/*
 * Runs an arbitrary asynchronous delegate as an AsyncOperationBase, passing the operation itself
 * to the delegate so it can consult state such as CancelRequested. A failure is rethrown from the
 * run and also kept, so ThrowExceptionIfAny can raise it again later. The tracking and progress
 * flags and the tag come straight from the constructor.
 */
using System;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Diagnostics;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
	public class DelegateAsyncOperation : AsyncOperationBase
	{
		readonly Object m_tag;
		readonly Func<AsyncOperationBase, Task> m_task;
		readonly bool m_isTrackable;
		readonly bool m_showProgreessFeedback;
		Exception m_exception;

		public DelegateAsyncOperation(AppStateSnapshot appState, Object tag, Func<AsyncOperationBase, Task> task, Boolean isTrackable = false, Boolean showProgreessFeedback = false)
			: base(eOperationId.GenericDelegate, appState)
		{
			Check.That<PreCondition>().WithId("171017141520").IsNotNull(task).WithId("171017141526").IsNotNull(tag);
			m_tag = tag;
			m_task = task;
			m_isTrackable = isTrackable;
			m_showProgreessFeedback = showProgreessFeedback;
		}

		protected override async Task<IResultInfo<Null>> _DoRunAsync()
		{
			try
			{
				await m_task(this);
			}
			catch (Exception x)
			{
				// The exception is stored before rethrowing. The call before throw x matters
				// because throw x would otherwise restart the stack trace at this point.
				m_exception = x;
				ExceptionHelper.PreserveStackTrace(x);
				throw x;
			}

			return ResultInfo.Success();
		}

		public override bool IsTrackable
		{
			get { return m_isTrackable; }
		}
		public override bool ShowProgressFeedback 
		{ 
			get { return m_showProgreessFeedback; }
		}
		public Object Tag	
		{	
			get { return m_tag; }
		}

		public void ThrowExceptionIfAny()
		{
			if (m_exception != null)
			{
				throw m_exception;
			}
		}
	}
}
