// Entities import both System and UtilsLite and write plain `ICloneable`: this alias makes it mean UtilsLite's
// (an alias wins over the types that `using System;` imports), so System.ICloneable does not make it ambiguous.
global using ICloneable = UtilsLite.ICloneable;

namespace UtilsLite
{
	/// <summary>
	/// An object that can make a copy of itself (see the CloneMe extension).
	/// </summary>
	public interface ICloneable
	{
		object Clone();
	}
}
