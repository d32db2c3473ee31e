using System.Collections.Generic;

namespace UtilsLite.Patterns
{
	/// <summary>
	/// All the objects registered for <typeparamref name="T"/>, resolved through <see cref="InjectableBase.DependencyResolver"/>
	/// at the first read of <see cref="Value"/>, then kept.
	/// </summary>
	public class InjectableList<T>
	{
		private readonly object m_locker = new object();
		private IList<T> m_value;

		public IList<T> Value
		{
			get
			{
				lock ( m_locker )
					return m_value ?? ( m_value = InjectableBase._ResolveAll<T>() );
			}
		}
	}
}
