using System;

namespace UtilsLite
{
	/// <summary>
	/// Raises <see cref="Elapsed"/> periodically between <see cref="Start"/> and <see cref="Stop"/>.
	/// </summary>
	public interface ITimer
	{
		event EventHandler Elapsed;
		void Start();
		void Stop();
	}
}
