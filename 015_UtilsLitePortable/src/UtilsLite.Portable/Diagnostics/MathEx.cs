using System;

namespace UtilsLite.Diagnostics
{
	/// <summary>
	/// Rounding helpers.
	/// </summary>
	public static class MathEx
	{
		/// <summary>
		/// The smallest value with <paramref name="digits"/> decimal digits that is not less than <paramref name="value"/>.
		/// </summary>
		public static double Ceiling( double value, int digits )
		{
			var scale = Math.Pow( 10, digits );
			var scaled = value * scale;
			// A value already at that precision comes back unchanged, so float noise in scaled
			// cannot lift it: 1.23 with 2 digits stays 1.23, while 1.231 gives 1.24.
			if ( Math.Round( scaled ) / scale == value )
				return value;
			return Math.Ceiling( scaled ) / scale;
		}
	}
}

// `using UtilsLite.MathEx;` (SeHomeViewModel.cs) needs this namespace; the class lives in UtilsLite.Diagnostics
// because a class UtilsLite.MathEx would clash with it.
namespace UtilsLite.MathEx
{
}
