using System;
using System.Threading;

namespace UtilsLite
{
	/// <summary>
	/// An <see cref="ITimer"/> on a thread-pool timer: <see cref="ITimer.Elapsed"/> is raised every interval after <see cref="Start"/>.
	/// </summary>
	public class TimerImpl : ITimer
	{
		private readonly int m_intervalMilliseconds;
		private readonly Timer m_timer;

		public event EventHandler Elapsed;

		public TimerImpl( int intervalMilliseconds )
		{
			m_intervalMilliseconds = intervalMilliseconds;
			m_timer = new Timer( _ => _Raise(), null, Timeout.Infinite, Timeout.Infinite );
		}

		public void Start()
		{
			m_timer.Change( m_intervalMilliseconds, m_intervalMilliseconds );
		}

		public void Stop()
		{
			m_timer.Change( Timeout.Infinite, Timeout.Infinite );
		}

		private void _Raise()
		{
			var handler = Elapsed;
			if ( handler != null )
				handler( this, EventArgs.Empty );
		}
	}
}
