using System;

using UtilsLite.Diagnostics;

namespace UtilsLite.Collections
{
	/// <summary>
	/// Merge policy that takes the last modified item as the final result.
	/// </summary>
	public class LastWinMergePolicy<TContent, TId, TTimestamp> : IMergePolicy<TContent, TId, TTimestamp>
		where TTimestamp : IComparable<TTimestamp>
	{
		public IMergeableItem<TContent, TId, TTimestamp> Merge( IMergeableItem<TContent, TId, TTimestamp> left, 
			IMergeableItem<TContent, TId, TTimestamp> right )
		{
			Check.That<PreCondition>()
				.WithId( "160706091644" ).IsNotNull( left )
				.WithId( "160706091659" ).IsNotNull( right );

			// The comparison is strictly greater, so left wins only when it is newer and equal
			// timestamps return right.
			if ( left.ModifiedOn.CompareTo( right.ModifiedOn ) > 0 )
				return left;
			return right;
		}
	}
}
