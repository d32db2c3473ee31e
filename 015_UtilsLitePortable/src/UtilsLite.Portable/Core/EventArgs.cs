namespace UtilsLite
{
	/// <summary>
	/// Event arguments that carry one value.
	/// </summary>
	public class EventArgs<T> : System.EventArgs
	{
		private readonly T m_value;

		public EventArgs( T value )
		{
			m_value = value;
		}

		public T Value
		{
			get
			{
				return m_value;
			}
		}

		public static implicit operator EventArgs<T>( T value )
		{
			return new EventArgs<T>( value );
		}
	}
}
