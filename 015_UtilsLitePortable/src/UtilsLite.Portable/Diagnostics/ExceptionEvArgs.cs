using System;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// The argument for an event that pass infomations about an <see cref="Exception"/>.
	/// </summary>
	public class ExceptionEvArgs : EventArgs
	{
		private readonly Exception m_exception;

		public ExceptionEvArgs( Exception exception )
		{
			Check.That<PreCondition>().WithId( "710102000331" ).IsNotNull( exception );

			m_exception = exception;
		}

		/// <summary>
		/// Gets a reference to the <see cref="Exception"/> that has been notified.
		/// </summary>
		/// <value></value>
		public Exception Exception
		{
			get
			{
				return m_exception;
			}
		}
	}
}
