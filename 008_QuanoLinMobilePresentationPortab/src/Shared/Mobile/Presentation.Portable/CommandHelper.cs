/*
 * Casts a command to a concrete command type after a non-null precondition; a command of any other
 * type makes the cast throw InvalidCastException.
 */
namespace QuanoLin.Mobile.Presentation {
	using UtilsLite;
	using UtilsLite.Diagnostics;
	using UtilsLite.Extensions;
	using UtilsLite.Extensions.Linq;
	using UtilsLite.Patterns.Mvvm;
	using UtilsLite.Reflection;

	public static class CommandHelper {

		public static TCommand Cast<TCommand>(this ICommand self) where TCommand : ICommand {
			Check.That<PreCondition>().WithId("710201001751").IsNotNull(self);
			return (TCommand)self;
		}
	}
}
