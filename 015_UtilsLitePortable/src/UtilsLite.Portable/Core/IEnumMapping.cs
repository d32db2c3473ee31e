using System;
using System.Collections.Generic;

namespace UtilsLite
{
	/// <summary>
	/// A mapping between the literals of two enums (see <see cref="EnumMapper"/>).
	/// </summary>
	public interface IEnumMapping
	{
		Type Source { get; }
		Type Destination { get; }

		/// <summary>The destination literal the source literal maps to, or null.</summary>
		string LiteralFor( string sourceLiteral );

		/// <summary>The source literals that map to nothing and are not ignored.</summary>
		IEnumerable<string> MissingMappings();
	}
}
