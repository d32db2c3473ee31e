/*
 * Runs a delegate with zero to four arguments on a task factory picked by the generic parameter,
 * and hands the caller an AsyncResult that the worker fills in later. Each public InvokeMethod
 * packs the delegate, the result object, the callback, the arguments and the exception flag into
 * an object array, and the matching private _FuncCallback unpacks that array by position. The
 * worker runs the delegate, stores either the value or the exception, marks the result completed,
 * then calls the callback. Failures go to a shared exception manager and to the static
 * ExceptionCaught event, and are rethrown on the worker only when the per-call flag is false.
 * Three empty subclasses fix the factory type.
 */
using System;
using UtilsLite.Diagnostics;

namespace UtilsLite.Threading
{
	public abstract class AsyncInvoker<TFactory>
		where TFactory : ITaskFactory
	{
		/// <summary>
		/// Static members belong to each closed generic type, so this runs once per TFactory and
		/// gives each one its own factory, flag and event. The where clause has no new()
		/// constraint, so a factory type without a public parameterless constructor fails here at
		/// run time, when the type is first used, rather than at compile time.
		/// </summary>
		static AsyncInvoker()
		{
			SilentlyCatchExceptions = true;
			ms_taskFactory = Activator.CreateInstance<TFactory>();
		}


		/// <summary>
		/// The shorter InvokeMethod overloads read this value when they are called, so changing it
		/// affects later calls but not work that is already queued.
		/// </summary>
		public static bool SilentlyCatchExceptions { get; set; }


		/// <summary>
		/// Handlers are raised with a null sender, on whichever thread runs the worker. The event
		/// fires only when the invoked delegate throws; exceptions from the completion callback are
		/// not reported here.
		/// </summary>
		public static event EventHandler<EventArgs<Exception>> ExceptionCaught
		{
			add { ms_exceptionCaughtEvent.Add(value); }
			remove { ms_exceptionCaughtEvent.Remove(value); }
		}


		private static void _FuncCallback<TResult>(object state)
		{
			Check.That<PreCondition>().WithId("710102000732").IsNotNull(state);
			var args = (object[])state;
			Check.That<Assertion>().WithId("710102000733").IsTrue(args.Length == 4);

			var method = (Func<TResult>)args[0];
			var asyncResult = (AsyncResult<TResult>)args[1];
			var callback = (AsyncCallback)args[2];
			var catchExceptions = (bool)args[3];

			try
			{
				var result = method();
				asyncResult.SetResult(result);
			}
			catch (Exception ex)
			{
				// Order here: the exception manager sees the failure first, then it is stored on
				// the result, then the event fires, and only after all three is it optionally
				// rethrown.
				ms_exceptionManager.Manage(ex);
				asyncResult.SetException(ex);

				ms_exceptionCaughtEvent.RaiseEvent(null, new EventArgs<Exception>(ex));

				if(!catchExceptions)
				{
					throw;
				}
			}

			// Completion is marked only after SetResult or SetException, so anyone woken by it
			// finds the outcome already stored.
			asyncResult.SetCompleted();

			// The callback gets the same AsyncResult instance that InvokeMethod returned. Its
			// exceptions go to the manager but are neither stored on the result nor raised through
			// ExceptionCaught.
			try
			{
				if(callback != null)
				{
					callback(asyncResult);
				}
			}
			catch (Exception ex)
			{
				ms_exceptionManager.Manage(ex);

				if(!catchExceptions)
				{
					throw;
				}
			}
		}


		/// <summary>
		/// Same flow as the parameterless form. Arguments sit between the callback and the flag, so
		/// the flag moves to the last index: here the array holds 5 items, with arg1 at [3] and the
		/// flag at [4].
		/// </summary>
		private static void _FuncCallback<T1, TResult>(object state)
		{
			Check.That<PreCondition>().WithId("710102000734").IsNotNull(state);
			var args = (object[])state;
			Check.That<Assertion>().WithId("710102000735").IsTrue(args.Length == 5);

			var method = (Func<T1, TResult>)args[0];
			var asyncResult = (AsyncResult<TResult>)args[1];
			var callback = (AsyncCallback)args[2];

			var arg1 = (T1)args[3];
			var catchExceptions = (bool)args[4];

			try
			{
				var result = method(arg1);
				asyncResult.SetResult(result);
			}
			catch (Exception ex)
			{
				ms_exceptionManager.Manage(ex);
				asyncResult.SetException(ex);

				ms_exceptionCaughtEvent.RaiseEvent(null, new EventArgs<Exception>(ex));

				if(!catchExceptions)
				{
					throw;
				}
			}

			asyncResult.SetCompleted();

			try
			{
				if(callback != null)
				{
					callback(asyncResult);
				}
			}
			catch (Exception ex)
			{
				ms_exceptionManager.Manage(ex);

				if(!catchExceptions)
				{
					throw;
				}
			}
		}


		/// <summary>
		/// Two arguments: the array holds 6 items, with the arguments at [3] and [4] and the flag
		/// at [5].
		/// </summary>
		private static void _FuncCallback<T1, T2, TResult>(object state)
		{
			Check.That<PreCondition>().WithId("710102000736").IsNotNull(state);
			var args = (object[])state;
			Check.That<Assertion>().WithId("710102000737").IsTrue(args.Length == 6);

			var method = (Func<T1, T2, TResult>)args[0];
			var asyncResult = (AsyncResult<TResult>)args[1];
			var callback = (AsyncCallback)args[2];

			var arg1 = (T1)args[3];
			var arg2 = (T2)args[4];
			var catchExceptions = (bool)args[5];

			try
			{
				var result = method(arg1, arg2);
				asyncResult.SetResult(result);
			}
			catch (Exception ex)
			{
				ms_exceptionManager.Manage(ex);
				asyncResult.SetException(ex);

				ms_exceptionCaughtEvent.RaiseEvent(null, new EventArgs<Exception>(ex));

				if(!catchExceptions)
				{
					throw;
				}
			}

			asyncResult.SetCompleted();

			try
			{
				if(callback != null)
				{
					callback(asyncResult);
				}
			}
			catch (Exception ex)
			{
				ms_exceptionManager.Manage(ex);

				if(!catchExceptions)
				{
					throw;
				}
			}
		}


		/// <summary>
		/// Three arguments: the array holds 7 items, with the arguments at [3] to [5] and the flag
		/// at [6].
		/// </summary>
		private static void _FuncCallback<T1, T2, T3, TResult>(object state)
		{
			Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("710102000738").IsNotNull(state);
			var args = (object[])state;
			Check.That<Assertion>().WithId("710102000739").IsTrue(args.Length == 7);

			var method = (Func<T1, T2, T3, TResult>)args[0];
			var asyncResult = (AsyncResult<TResult>)args[1];
			var callback = (AsyncCallback)args[2];

			var arg1 = (T1)args[3];
			var arg2 = (T2)args[4];
			var arg3 = (T3)args[5];
			var catchExceptions = (bool)args[6];

			try
			{
				var result = method(arg1, arg2, arg3);
				asyncResult.SetResult(result);
			}
			catch (Exception ex)
			{
				ms_exceptionManager.Manage(ex);
				asyncResult.SetException(ex);

				ms_exceptionCaughtEvent.RaiseEvent(null, new EventArgs<Exception>(ex));

				if(!catchExceptions)
				{
					throw;
				}
			}

			asyncResult.SetCompleted();

			try
			{
				if(callback != null)
				{
					callback(asyncResult);
				}
			}
			catch (Exception ex)
			{
				ms_exceptionManager.Manage(ex);

				if(!catchExceptions)
				{
					throw;
				}
			}
		}


		private static void _FuncCallback<T1, T2, T3, T4, TResult>(object state)
		{
			Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("710102000740").IsNotNull(state);
			var args = (object[])state;
			Check.That<Assertion>().WithId("710102000741").IsTrue(args.Length == 8);

			var method = (Func<T1, T2, T3, T4, TResult>)args[0];
			var asyncResult = (AsyncResult<TResult>)args[1];
			var callback = (AsyncCallback)args[2];

			var arg1 = (T1)args[3];
			var arg2 = (T2)args[4];
			var arg3 = (T3)args[5];
			var arg4 = (T4)args[6];
			var catchExceptions = (bool)args[7];

			try
			{
				var result = method(arg1, arg2, arg3, arg4);
				asyncResult.SetResult(result);
			}
			catch (Exception ex)
			{
				ms_exceptionManager.Manage(ex);
				asyncResult.SetException(ex);

				ms_exceptionCaughtEvent.RaiseEvent(null, new EventArgs<Exception>(ex));

				if(!catchExceptions)
				{
					throw;
				}
			}

			asyncResult.SetCompleted();

			try
			{
				if(callback != null)
				{
					callback(asyncResult);
				}
			}
			catch (Exception ex)
			{
				ms_exceptionManager.Manage(ex);

				if(!catchExceptions)
				{
					throw;
				}
			}
		}


		/// <summary>
		/// This is the full form that the short overloads forward to. createWaitHandle and state go
		/// straight to the AsyncResult constructor. The method does not wait for the delegate; the
		/// caller follows the outcome through the returned object.
		/// </summary>
		public static AsyncResult<TResult> InvokeMethod<TResult>(
			Func<TResult> func,
			bool createWaitHandle,
			AsyncCallback callback,
			object state,
			bool silentlyCatchExceptions)
		{
			Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("710102000742").IsNotNull(func);

			var result = new AsyncResult<TResult>(createWaitHandle, state);
			// The element order in this array is the contract with _FuncCallback<TResult>. Adding
			// or reordering a parameter means changing both the array and the index reads
			// together.
			ms_taskFactory.StartNew(_FuncCallback<TResult>, new object[] { func, result, callback, silentlyCatchExceptions });
			return result;
		}


		public static AsyncResult<TResult> InvokeMethod<T1, TResult>(
			Func<T1, TResult> func,
			T1 arg1,
			bool createWaitHandle,
			AsyncCallback callback,
			object state,
			bool silentlyCatchExceptions)
		{
			Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("710102000743").IsNotNull(func);

			var result = new AsyncResult<TResult>(createWaitHandle, state);
			ms_taskFactory.StartNew(_FuncCallback<T1, TResult>, new object[] { func, result, callback, arg1, silentlyCatchExceptions });
			return result;
		}


		public static AsyncResult<TResult> InvokeMethod<T1, T2, TResult>(
			Func<T1, T2, TResult> func,
			T1 arg1,
			T2 arg2,
			bool createWaitHandle,
			AsyncCallback callback,
			object state,
			bool silentlyCatchExceptions)
		{
			Check.That<PreCondition>().WithId("710102000744").IsNotNull(func);

			var result = new AsyncResult<TResult>(createWaitHandle, state);
			ms_taskFactory.StartNew(_FuncCallback<T1, T2, TResult>, new object[] { func, result, callback, arg1, arg2, silentlyCatchExceptions });
			return result;
		}


		public static AsyncResult<TResult> InvokeMethod<T1, T2, T3, TResult>(
			Func<T1, T2, T3, TResult> func,
			T1 arg1,
			T2 arg2,
			T3 arg3,
			bool createWaitHandle,
			AsyncCallback callback,
			object state,
			bool silentlyCatchExceptions)
		{
			Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("710102000745").IsNotNull(func);

			var result = new AsyncResult<TResult>(createWaitHandle, state);
			ms_taskFactory.StartNew(_FuncCallback<T1, T2, T3, TResult>, new object[] { func, result, callback, arg1, arg2, arg3, silentlyCatchExceptions });
			return result;
		}


		public static AsyncResult<TResult> InvokeMethod<T1, T2, T3, T4, TResult>(
			Func<T1, T2, T3, T4, TResult> func,
			T1 arg1,
			T2 arg2,
			T3 arg3,
			T4 arg4,
			bool createWaitHandle,
			AsyncCallback callback,
			object state,
			bool silentlyCatchExceptions)
		{
			Check.That<UtilsLite.Diagnostics.PreCondition>().WithId("710102000746").IsNotNull(func);

			var result = new AsyncResult<TResult>(createWaitHandle, state);
			ms_taskFactory.StartNew(_FuncCallback<T1, T2, T3, T4, TResult>, new object[] { func, result, callback, arg1, arg2, arg3, arg4, silentlyCatchExceptions });
			return result;
		}


		/// <summary>
		/// The convenience overloads pass no wait handle, no callback and no state. The forms
		/// without a flag take the static SilentlyCatchExceptions value at the moment of the call.
		/// </summary>
		public static AsyncResult<TResult> InvokeMethod<TResult>(Func<TResult> func)
		{
			return InvokeMethod(func, false, null, null, SilentlyCatchExceptions);
		}


		public static AsyncResult<TResult> InvokeMethod<TResult>(Func<TResult> func, bool silentlyCatchExceptions)
		{
			return InvokeMethod(func, false, null, null, silentlyCatchExceptions);
		}


		public static AsyncResult<TResult> InvokeMethod<T1, TResult>(Func<T1, TResult> func, T1 arg1)
		{
			return InvokeMethod(func, arg1, false, null, null, SilentlyCatchExceptions);
		}


		public static AsyncResult<TResult> InvokeMethod<T1, TResult>(Func<T1, TResult> func, T1 arg1, bool silentlyCatchExceptions)
		{
			return InvokeMethod(func, arg1, false, null, null, silentlyCatchExceptions);
		}


		public static AsyncResult<TResult> InvokeMethod<T1, T2, TResult>(Func<T1, T2, TResult> func, T1 arg1, T2 arg2)
		{
			return InvokeMethod(func, arg1, arg2, false, null, null, SilentlyCatchExceptions);
		}


		public static AsyncResult<TResult> InvokeMethod<T1, T2, TResult>(Func<T1, T2, TResult> func, T1 arg1, T2 arg2, bool silentlyCatchExceptions)
		{
			return InvokeMethod(func, arg1, arg2, false, null, null, silentlyCatchExceptions);
		}


		public static AsyncResult<TResult> InvokeMethod<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> func, T1 arg1, T2 arg2, T3 arg3)
		{
			return InvokeMethod(func, arg1, arg2, arg3, false, null, null, SilentlyCatchExceptions);
		}


		public static AsyncResult<TResult> InvokeMethod<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> func, T1 arg1, T2 arg2, T3 arg3, bool silentlyCatchExceptions)
		{
			return InvokeMethod(func, arg1, arg2, arg3, false, null, null, silentlyCatchExceptions);
		}


		public static AsyncResult<TResult> InvokeMethod<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
		{
			return InvokeMethod(func, arg1, arg2, arg3, arg4, false, null, null, SilentlyCatchExceptions);
		}


		public static AsyncResult<TResult> InvokeMethod<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4, bool silentlyCatchExceptions)
		{
			return InvokeMethod(func, arg1, arg2, arg3, arg4, false, null, null, silentlyCatchExceptions);
		}


		/// <summary>
		/// Shared by every call on this closed type; subscribers are added and removed through the
		/// ExceptionCaught accessors.
		/// </summary>
		private static readonly ThreadSafeEventHandler<EventArgs<Exception>> ms_exceptionCaughtEvent = new ThreadSafeEventHandler<EventArgs<Exception>>();
		/// <summary>
		/// Built with typeof(AsyncInvoker), the non-generic subclass, whatever TFactory is.
		/// </summary>
		private static readonly ExceptionManagerProxy ms_exceptionManager = new ExceptionManagerProxy(typeof(AsyncInvoker));
		/// <summary>
		/// Assigned only in the static constructor, from an instance of TFactory.
		/// </summary>
		private static readonly ITaskFactory ms_taskFactory;
	}


	/// <summary>
	/// AsyncInvoker and ThreadPoolAsyncInvoker both derive from the same closed type,
	/// AsyncInvoker&lt;ThreadPoolTaskFactory&gt;. They therefore share one factory, one
	/// SilentlyCatchExceptions value and one ExceptionCaught event, so setting the flag through
	/// either name affects both.
	/// </summary>
	public abstract class AsyncInvoker: AsyncInvoker<ThreadPoolTaskFactory>
	{}


	public abstract class ThreadPoolAsyncInvoker : AsyncInvoker<ThreadPoolTaskFactory>
	{}


	/// <summary>
	/// A separate closed type, so its flag, event subscribers and factory are independent of the
	/// thread-pool invokers.
	/// </summary>
	public abstract class ParallelAsyncInvoker : AsyncInvoker<ParallelTaskFactory>
	{}
}
