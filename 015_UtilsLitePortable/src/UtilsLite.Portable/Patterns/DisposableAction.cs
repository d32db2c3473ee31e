using System;

namespace UtilsLite.Patterns
{
	/// <summary>
	/// Runs an action now and another one when disposed: <c>using (DisposableAction.Create(() => busy = true, () => busy = false)) { ... }</c>.
	/// </summary>
	public sealed class DisposableAction : IDisposable
	{
		private Action m_onExit;

		private DisposableAction( Action onExit )
		{
			m_onExit = onExit;
		}

		public static DisposableAction Create( Action onEnter, Action onExit )
		{
			onEnter();
			return new DisposableAction( onExit );
		}

		public void Dispose()
		{
			var onExit = m_onExit;
			m_onExit = null;
			if ( onExit != null )
				onExit();
		}
	}
}
