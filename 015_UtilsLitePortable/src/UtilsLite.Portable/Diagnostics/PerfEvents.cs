using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// Records named time marks between <see cref="Start"/> and <see cref="Stop"/> (e.g. the steps of the app's start-up),
	/// to be written out with <see cref="Dump"/>.
	/// </summary>
	public static class PerfEvents
	{
		#region FIELDS
		private static readonly object ms_locker = new object();
		private static readonly List<KeyValuePair<TimeSpan, string>> ms_events = new List<KeyValuePair<TimeSpan, string>>();
		private static readonly System.Diagnostics.Stopwatch ms_clock = new System.Diagnostics.Stopwatch();
		private static bool ms_enabled;
		#endregion

		/// <summary>True between <see cref="Start"/> and <see cref="Stop"/>: only then events are recorded.</summary>
		public static bool Enabled
		{
			get
			{
				return ms_enabled;
			}
		}

		public static void Start()
		{
			lock ( ms_locker )
			{
				ms_clock.Start();
				ms_enabled = true;
			}
		}

		public static void Stop()
		{
			lock ( ms_locker )
			{
				ms_clock.Stop();
				ms_enabled = false;
			}
		}

		public static void Clear()
		{
			lock ( ms_locker )
			{
				ms_events.Clear();
				ms_clock.Reset();
				if ( ms_enabled )
					ms_clock.Start();
			}
		}

		/// <summary>Records the mark <paramref name="id"/> at the current time.</summary>
		public static void Add( string id )
		{
			lock ( ms_locker )
			{
				if ( ms_enabled )
					ms_events.Add( new KeyValuePair<TimeSpan, string>( ms_clock.Elapsed, id ) );
			}
		}

		/// <summary>Records "<paramref name="idPerfScope"/>.Begin" now and "<paramref name="idPerfScope"/>.End" when the result is disposed.</summary>
		public static IDisposable AddScope( string idPerfScope )
		{
			Add( idPerfScope + ".Begin" );
			return new Scope( idPerfScope );
		}

		/// <summary>One line per event: milliseconds since <see cref="Start"/>, tab, event id.</summary>
		public static string Dump( CultureInfo culture )
		{
			var b = new StringBuilder();
			lock ( ms_locker )
			{
				foreach ( var e in ms_events )
					b.Append( e.Key.TotalMilliseconds.ToString( "0.0", culture ) ).Append( '\t' ).Append( e.Value ).AppendLine();
			}
			return b.ToString();
		}

		#region SCOPE
		private sealed class Scope : IDisposable
		{
			private string m_id;

			public Scope( string id )
			{
				m_id = id;
			}

			public void Dispose()
			{
				if ( m_id == null )
					return;
				Add( m_id + ".End" );
				m_id = null;
			}
		}
		#endregion
	}
}
