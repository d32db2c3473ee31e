using System;
using System.Collections.Generic;

using UtilsLite.Diagnostics;

namespace UtilsLite
{
	/// <summary>
	/// Keeps objects in memory under a string key, so that a key can travel where the object cannot (e.g. an Intent extra):
	/// <c>intent.PutExtra("x", TempDataRegistry.Register(obj))</c>, then <c>using (var h = (TempDataRegistry.Handle&lt;T&gt;)key) obj = h.GetObject();</c>.
	/// </summary>
	public static class TempDataRegistry
	{
		private static readonly Dictionary<string, Entry> ms_entries = new Dictionary<string, Entry>();

		/// <summary>
		/// Stores <paramref name="obj"/> under a new key. Disposing a handle of the key removes the object,
		/// unless <paramref name="removeOnDispose"/> is false.
		/// </summary>
		public static Handle<T> Register<T>( T obj, bool removeOnDispose = true )
		{
			var key = Guid.NewGuid().ToString( "N" );
			lock ( ms_entries )
				ms_entries.Add( key, new Entry( obj, removeOnDispose ) );
			return new Handle<T>( key );
		}

		private static bool _TryGet( string key, out Entry entry )
		{
			lock ( ms_entries )
				return ms_entries.TryGetValue( key, out entry );
		}

		#region HANDLE
		/// <summary>
		/// The key of a stored object; converts to and from its string key.
		/// </summary>
		public sealed class Handle<T> : IDisposable
		{
			private readonly string m_key;

			internal Handle( string key )
			{
				m_key = key;
			}

			/// <summary>The handle of <paramref name="key"/>, or null if the key is null or not stored.</summary>
			public static Handle<T> TryParse( string key )
			{
				Entry entry;
				if ( key == null || !_TryGet( key, out entry ) )
					return null;
				return new Handle<T>( key );
			}

			public T GetObject()
			{
				Entry entry;
				var found = _TryGet( m_key, out entry );
				Check.That<PreCondition>().WithId( "261210180301" ).IsTrue( found, "No temp data with key " + m_key );
				return (T)entry.Object;
			}

			/// <summary>The stored object, or default if it is no longer stored.</summary>
			public T TryGetObject()
			{
				Entry entry;
				return _TryGet( m_key, out entry ) ? (T)entry.Object : default( T );
			}

			public void Dispose()
			{
				lock ( ms_entries )
				{
					Entry entry;
					if ( ms_entries.TryGetValue( m_key, out entry ) && entry.RemoveOnDispose )
						ms_entries.Remove( m_key );
				}
			}

			public override string ToString()
			{
				return m_key;
			}

			public static explicit operator Handle<T>( string key )
			{
				Check.That<PreCondition>().WithId( "261210180302" ).IsNotNullOrEmpty( key );
				return new Handle<T>( key );
			}

			public static implicit operator string( Handle<T> handle )
			{
				return handle == null ? null : handle.m_key;
			}
		}
		#endregion

		#region ENTRY
		private sealed class Entry
		{
			public Entry( object obj, bool removeOnDispose )
			{
				Object = obj;
				RemoveOnDispose = removeOnDispose;
			}

			public object Object { get; private set; }
			public bool RemoveOnDispose { get; private set; }
		}
		#endregion
	}
}
