using System;

namespace UtilsLite
{
	/// <summary>
	/// Notes, on a method, the interface method it implements (documentation only).
	/// </summary>
	[AttributeUsage( AttributeTargets.Method | AttributeTargets.Property )]
	public sealed class ImplementsAttribute : Attribute
	{
		public ImplementsAttribute( string interfaceMethodName )
		{
			InterfaceMethodName = interfaceMethodName;
		}

		public string InterfaceMethodName { get; private set; }
	}
}
