namespace UtilsLite.Patterns
{
	/// <summary>
	/// A dependency: <c>public readonly Injectable&lt;IX&gt; X = new Injectable&lt;IX&gt;();</c>, read as <c>X._</c>.
	/// It resolves through <see cref="InjectableBase.DependencyResolver"/> at its first read (or in the constructor
	/// of an <see cref="InjectableBase"/>, see there) and keeps the object.
	/// </summary>
	public class Injectable<T> : LazyInjectable<T>, IEarlyLoadable
	{
		#region OTHER NAMES OF _ (used by the callers)
		public T Instance => _;
		public T Ref => _;
		public T V => _;
		public T Get => _;
		public T GetResult() => _;
		public T get() => _;
		#endregion

		void IEarlyLoadable._Load()
		{
			var unused = _;
		}
	}
}
