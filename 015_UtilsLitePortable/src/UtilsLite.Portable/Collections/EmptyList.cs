/*
 * Holds one shared empty read-only collection per element type, created once and returned by every
 * Instance call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UtilsLite.Collections
{
	public static class EmptyList<T>
	{
		public static ReadOnlyCollection<T> Instance
		{
			get
			{
				return ms_instance;
			}
		}
		public static readonly ReadOnlyCollection<T> ms_instance = new ReadOnlyCollection<T>( new List<T>( 0 ) );
	}
}
