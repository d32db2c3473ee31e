using System;

namespace UtilsLite
{
	/// <summary>
	/// Converts dates to a number of milliseconds since a reference date (by default <see cref="DefaultReference"/>, 1970-01-01 UTC).
	/// </summary>
	public class DateTimeConverter
	{
		public static readonly DateTime DefaultReference = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
		public static readonly DateTimeConverter Default = new DateTimeConverter( DefaultReference );

		private readonly DateTime m_reference;

		public DateTimeConverter( DateTime reference )
		{
			m_reference = reference.ToUniversalTime();
		}

		public long ToInt64( DateTime dateTime )
		{
			return (long)( dateTime.ToUniversalTime() - m_reference ).TotalMilliseconds;
		}
	}
}
