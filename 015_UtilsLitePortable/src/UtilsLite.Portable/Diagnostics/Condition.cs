namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// The kind of a check (the type argument of <see cref="Check.That{TCondition}"/>): it picks the exception a failed check throws.
	/// </summary>
	public abstract class Condition
	{
		internal abstract DiagnosticException _CreateException( string checkId, string message );
	}

	/// <summary>What the caller must guarantee on entry; a failure throws <see cref="ViolatedPreConditionException"/>.</summary>
	public sealed class PreCondition : Condition
	{
		internal override DiagnosticException _CreateException( string checkId, string message )
		{
			return new ViolatedPreConditionException( checkId, message );
		}
	}

	/// <summary>What the callee guarantees on exit; a failure throws <see cref="ViolatedPostConditionException"/>.</summary>
	public sealed class PostCondition : Condition
	{
		internal override DiagnosticException _CreateException( string checkId, string message )
		{
			return new ViolatedPostConditionException( checkId, message );
		}
	}

	/// <summary>What always holds for an object; a failure throws <see cref="ViolatedInvariantException"/>.</summary>
	public sealed class Invariant : Condition
	{
		internal override DiagnosticException _CreateException( string checkId, string message )
		{
			return new ViolatedInvariantException( checkId, message );
		}
	}

	/// <summary>What the code assumes at a point; a failure throws <see cref="ViolatedAssertionException"/>.</summary>
	public sealed class Assertion : Condition
	{
		internal override DiagnosticException _CreateException( string checkId, string message )
		{
			return new ViolatedAssertionException( checkId, message );
		}
	}
}
