namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// Measures elapsed time between <see cref="Start"/> and <see cref="Stop"/>.
	/// </summary>
	public class Stopwatch
	{
		private readonly System.Diagnostics.Stopwatch m_stopwatch = new System.Diagnostics.Stopwatch();

		public void Start()
		{
			m_stopwatch.Start();
		}

		public void Stop()
		{
			m_stopwatch.Stop();
		}

		public long ElapsedMilliseconds
		{
			get
			{
				return m_stopwatch.ElapsedMilliseconds;
			}
		}
	}
}
