using System;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// An error the program cannot recover from (a bug, not a condition to handle).
	/// </summary>
	public class FatalException : Exception
	{
		public FatalException( string message )
			: base( message )
		{
		}
	}
}
