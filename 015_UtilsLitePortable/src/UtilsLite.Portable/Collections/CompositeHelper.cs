using System;
using System.Collections.Generic;

using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace UtilsLite.Collections
{
	/// <summary>
	/// Provide support for composite traversal.
	/// </summary>
	public static class CompositeHelper<T>
		where T : class
	{
		/// <summary>
		/// Traverses the composite tree in depth (Level 1 nodes, Level 2 nodes, Level 3 nodes, ...etc).
		/// </summary>
		/// <param name="node">he tree node that will be the target for the <paramref name="apply"/>.</param>
		/// <param name="children">The children for the current <paramref name="node"/>.</param>
		/// <param name="apply">The applied method. The second parameter, the level, will be zero for the <paramref name="node"/>.</param>
		/// <exception cref="ViolatedPreConditionException"/>
		public static void Traverse( T node, Func<T, IEnumerable<T>> children, Func<T, int, bool> apply )
		{
			Check.That<PreCondition>()
				.WithId( "190322071511" ).IsNotNull( node )
				.WithId( "190322071539" ).IsNotNull( children )
				.WithId( "190322071546" ).IsNotNull( apply );

			var doContinue = apply( node, 0 );
			if ( !doContinue )
				return;
			_Traverse( node, children, apply, level: 0, doContinue: ref doContinue );
		}

		/// <summary>
		/// Traverses the composite tree in depth (Level 1 nodes, Level 2 nodes, Level 3 nodes, ...etc).
		/// </summary>
		/// <param name="node">The tree node that will be the target for the <paramref name="apply"/>.</param>
		/// <param name="children">The children for the current <paramref name="node"/>.</param>
		/// <param name="apply">The applied method. The second parameter, the level, will be zero for the <paramref name="node"/>.</param>
		/// <exception cref="ViolatedPreConditionException"/>
		public static void Traverse( T node, Func<T, IEnumerable<T>> children, Action<T, int> apply )
		{
			Check.That<PreCondition>()
				.WithId( "190322081759" ).IsNotNull( node )
				.WithId( "190322081802" ).IsNotNull( children )
				.WithId( "190322081806" ).IsNotNull( apply );

			Func<T, int, bool> f = ( n, lev ) =>
				{
					apply( n, lev );
					return true;
				};

			var doContinue = f( node, 0 );
			if ( !doContinue )
				return;
			_Traverse( node, children, f, level: 0, doContinue: ref doContinue );
		}

		/// <summary>
		/// Recursively traverses the composite tree in depth (Level 1 nodes, Level 2 nodes, Level 3 nodes, ...etc).
		/// </summary>
		/// <param name="level">The current level of traversal. Zero is the <paramref name="node"/>.</param>
		private static void _Traverse( T node, Func<T, IEnumerable<T>> children, Func<T, int, bool> apply, int level, ref bool doContinue )
		{
			if ( !doContinue )
				return;

			++level; // For the it's children

			//
			// For each children 
			foreach ( var c in children( node ).EmptyIfNull() )
			{
				if ( !apply( c, level ) )
				{
					doContinue = false;
					return;
				}
			}

			//
			// Dig for more children
			foreach ( var c in children( node ).EmptyIfNull() )
				_Traverse( c, children, apply, level, ref doContinue );
		}
	}
}
