using System;

namespace UtilsLite
{
	/// <summary>
	/// The source of the current time, injected so that time can be replaced.
	/// </summary>
	public interface IClock
	{
		DateTime UtcNow { get; }
		DateTime Now { get; }
	}
}
