using System;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// Base of the disposable classes: <see cref="Dispose"/> calls <see cref="_DoDispose"/> once,
	/// and <see cref="Disposed"/> turns true after it.
	/// </summary>
	public abstract class DisposableObject : DiagnosableObject, IDisposable
	{
		private bool m_disposed;

		public bool Disposed
		{
			get
			{
				return m_disposed;
			}
		}

		public void Dispose()
		{
			if ( m_disposed )
				return;
			_DoDispose( true );
			m_disposed = true;
		}

		protected virtual void _DoDispose( bool disposing )
		{
		}
	}
}
