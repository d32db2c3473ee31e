using System.Collections.Generic;

namespace UtilsLite
{
	/// <summary>
	/// Gives the objects registered for a service type (see <see cref="FastIocContainer.Resolver"/>).
	/// </summary>
	public interface IDependencyResolver
	{
		/// <summary>The object of the last registration for <typeparamref name="T"/>.</summary>
		T Resolve<T>();

		/// <summary>The objects of all the registrations for <typeparamref name="T"/>, in registration order.</summary>
		IList<T> ResolveAll<T>();
	}
}
