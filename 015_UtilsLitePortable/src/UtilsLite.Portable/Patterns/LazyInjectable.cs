namespace UtilsLite.Patterns
{
	/// <summary>
	/// A dependency resolved through <see cref="InjectableBase.DependencyResolver"/> at its first read only
	/// (never early, unlike <see cref="Injectable{T}"/>, which adds the early loading), then kept.
	/// </summary>
	public class LazyInjectable<T>
	{
		private readonly object m_locker = new object();
		private volatile bool m_resolved;
		private T m_value;

		public T _
		{
			get
			{
				if ( !m_resolved )
				{
					lock ( m_locker )
					{
						if ( !m_resolved )
						{
							m_value = InjectableBase._Resolve<T>();
							m_resolved = true;
						}
					}
				}
				return m_value;
			}
		}

		public T Value => _;
	}
}
