/*
 * Wraps delegates as a command: the enablement function decides IsEnabled, and the execute
 * function runs with a cancellation token and arguments and returns its task as is.
 */
namespace QuanoLin.Mobile.Presentation {
	using System;
	using System.Threading;
	using System.Threading.Tasks;

	using UtilsLite;
	using UtilsLite.Diagnostics;
	using UtilsLite.Extensions;

	public class RelayCommand<TCmdId> : ICommand<TCmdId> {
		/// <summary>
		/// Protected and not readonly, so a derived class can swap it and change what IsEnabled
		/// reports.
		/// </summary>
		protected Func<bool> m_isEnabledFunc;
		protected readonly Func<CancellationToken, object[], Task<IResultInfo<Null>>> m_executeFunc;

		private readonly TCmdId m_cmdId;

		/// <summary>
		/// Without an enablement function, the command always reports enabled.
		/// </summary>
		public RelayCommand(TCmdId cmdId,
		                    Func<CancellationToken, object[], Task<IResultInfo<Null>>> executeFunc)
			: this(cmdId, executeFunc, () => true) {}

		public RelayCommand(TCmdId cmdId,
		                    Func<CancellationToken, object[], Task<IResultInfo<Null>>> executeFunc,
		                    Func<bool> isEnabledFunc) {
			Check.That<PreCondition>().WithId("710201001753").IsNotNull(cmdId);
			Check.That<PreCondition>().WithId("710201001754").IsNotNull(isEnabledFunc);
			Check.That<PreCondition>().WithId("710201001755").IsNotNull(executeFunc);

			m_cmdId = cmdId;
			m_isEnabledFunc = isEnabledFunc;
			m_executeFunc = executeFunc;
		}

		#region Implementation of ICommand

		public TCmdId Id {
			get { return m_cmdId; }
		}

		public bool IsEnabled() {
			return m_isEnabledFunc();
		}

		/// <summary>
		/// Virtual, so derived commands can wrap or replace the delegate call.
		/// </summary>
		public virtual Task<IResultInfo<Null>> Execute(
			CancellationToken cancellationToken,
			params object[] args) {
			return m_executeFunc(cancellationToken, args);
		}

		public override string ToString() {
			// Passes the id's text through SpaceCamelCases.
			return m_cmdId.ToString().SpaceCamelCases();
		}

		#endregion
	}
}
