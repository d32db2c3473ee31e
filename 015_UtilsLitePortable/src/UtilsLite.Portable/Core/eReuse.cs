namespace UtilsLite
{
	/// <summary>
	/// How often a <see cref="FastIocContainer"/> registration creates its object.
	/// </summary>
	public enum eReuse
	{
		/// <summary>One object for the whole application, created at its first resolution.</summary>
		PerApp,
		/// <summary>A new object at every resolution.</summary>
		PerInstance
	}
}
