using System;

using UtilsLite.Diagnostics;

namespace UtilsLite.Collections
{
	/// <summary>
	/// Merge policy that takes the last modified item as the final result.
	/// </summary>
	public class LastWinMergePolicy<TContent, TId, TTimestam> : IMergePolicy<TContent, TId, TTimestam>
		where TTimestam : IComparable<TTimestam>
	{
		public IMergeableItem<TContent, TId, TTimestam> Merge( IMergeableItem<TContent, TId, TTimestam> left, 
			IMergeableItem<TContent, TId, TTimestam> right )
		{
			Check.That<PreCondition>()
				.WithId( "160706091644" ).IsNotNull( left )
				.WithId( "160706091659" ).IsNotNull( right );

			if ( left.ModifiedOn.CompareTo( right.ModifiedOn ) > 0 )
				return left;
			return right;
		}
	}
}
