/*
 * Holds one static current stylesheet shared by all callers; it is null until set, and the setter
 * requires a non-null value.
 */
namespace QuanoLin.Mobile.Presentation.Styles {
	using UtilsLite.Diagnostics;

	public sealed class StyleSheet {
		private static IStyleSheet ms_current;

		public static IStyleSheet Current {
			get { return ms_current; }
			set {
				Check.That<PreCondition>().WithId("710201001806").IsNotNull(value);
				ms_current = value;
			}
		}
	}
}
