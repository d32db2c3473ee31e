using System;

using UtilsLite.Diagnostics;

namespace UtilsLite
{
	/// <summary>
	/// A value that can be set only once; it reads as default until then.
	/// <see cref="Changed"/> is raised when the value is set.
	/// </summary>
	public class SettableOnce<T>
	{
		private readonly object m_locker = new object();
		private bool m_isInitialized;
		private T m_value;

		public event EventHandler Changed;

		public T Value
		{
			get
			{
				return m_value;
			}
			set
			{
				var done = TryInitialize( value );
				Check.That<PreCondition>().WithId( "261210174502" ).IsTrue( done, "The value can be set only once" );
			}
		}

		public T _
		{
			get
			{
				return m_value;
			}
		}

		/// <summary>
		/// Sets the value if it was not set yet.
		/// </summary>
		/// <returns>false if the value was already set (it is left unchanged)</returns>
		public bool TryInitialize( T value )
		{
			lock ( m_locker )
			{
				if ( m_isInitialized )
					return false;
				m_value = value;
				m_isInitialized = true;
			}
			var handler = Changed;
			if ( handler != null )
				handler( this, EventArgs.Empty );
			return true;
		}

		/// <summary>
		/// Sets the value with <paramref name="factory"/> if it was not set yet, and returns it.
		/// </summary>
		public T EnsureInitialized( Func<T> factory )
		{
			if ( !m_isInitialized )
				TryInitialize( factory() );
			return m_value;
		}

		public static implicit operator T( SettableOnce<T> self )
		{
			return self.m_value;
		}
	}
}
