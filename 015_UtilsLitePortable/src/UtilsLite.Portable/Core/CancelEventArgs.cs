namespace UtilsLite
{
	/// <summary>
	/// Event arguments that carry one value and let a handler cancel the action that raised the event.
	/// </summary>
	public class CancelEventArgs<T> : EventArgs<T>
	{
		private bool m_cancelled;

		public CancelEventArgs( T value )
			: base( value )
		{
		}

		public void Cancel()
		{
			m_cancelled = true;
		}

		public bool Cancelled
		{
			get
			{
				return m_cancelled;
			}
		}
	}
}
