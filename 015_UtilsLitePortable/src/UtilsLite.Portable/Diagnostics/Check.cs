using System;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// Entry point of the fluent checks: <c>Check.That&lt;PreCondition&gt;().WithId( "yyMMddHHmmss" ).IsNotNull( x )</c>.
	/// The kind of condition picks the exception thrown when a check fails.
	/// </summary>
	public static class Check
	{
		/// <summary>
		/// Raised on every failed check, before its exception is thrown.
		/// </summary>
		public static event EventHandler<EventArgs<Exception>> CheckFailed;

		public static Checker That<TCondition>()
			where TCondition : Condition, new()
		{
			return new Checker( ConditionOf<TCondition>.Instance );
		}

		/// <summary>A <see cref="PreCondition"/> check.</summary>
		public static Checker That()
		{
			return That<PreCondition>();
		}

		internal static void _NotifyFailed( Exception exception )
		{
			var handler = CheckFailed;
			if ( handler != null )
				handler( null, new EventArgs<Exception>( exception ) );
		}

		#region CONDITION CACHE
		private static class ConditionOf<TCondition>
			where TCondition : Condition, new()
		{
			public static readonly TCondition Instance = new TCondition();
		}
		#endregion
	}
}
