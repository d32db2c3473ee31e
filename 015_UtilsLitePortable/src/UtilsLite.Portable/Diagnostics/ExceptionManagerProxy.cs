using System;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// Hands exceptions to the <see cref="ExceptionManager"/> on behalf of one class, whose name the log entries carry.
	/// </summary>
	public class ExceptionManagerProxy
	{
		private readonly Type m_source;

		public ExceptionManagerProxy( Type source )
		{
			m_source = source;
		}

		public void Manage( Exception exception )
		{
			ExceptionManager._Manage( exception, null, m_source );
		}

		public void Manage( Exception exception, string message )
		{
			ExceptionManager._Manage( exception, message, m_source );
		}

		public void ManageWith<TPolicy>( Exception exception )
			where TPolicy : ExceptionPolicy, new()
		{
			ExceptionManager.ManageWith<TPolicy>( exception );
		}
	}
}
