/*
 * Keeps, per service type, a list of registrations, each a factory plus an eReuse. Registration
 * appends under m_locker. Resolution copies a type's list under that lock, then runs the factories
 * outside it, passing the resolver so that factories can resolve their own dependencies. A
 * registration that is not PerInstance builds its instance once and caches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using UtilsLite.Diagnostics;

namespace UtilsLite
{
	/// <summary>
	/// The IoC container: each registration maps a service type to a factory and an <see cref="eReuse"/>;
	/// <see cref="Resolver"/> gives the <see cref="IDependencyResolver"/> the factories receive and the app resolves with.
	/// A service type may be registered more than once: <see cref="IDependencyResolver.Resolve{T}"/> gives the last one,
	/// <see cref="IDependencyResolver.ResolveAll{T}"/> all of them.
	/// </summary>
	public class FastIocContainer
	{
		#region FIELDS
		private readonly object m_locker = new object();
		/// <summary>
		/// Registrations in the order they were added; read and written only under m_locker.
		/// </summary>
		private readonly Dictionary<Type, List<Registration>> m_registrations;
		private readonly ResolverImpl m_resolver;
		#endregion

		#region CTOR
		public FastIocContainer( int capacity )
		{
			m_registrations = new Dictionary<Type, List<Registration>>( capacity );
			m_resolver = new ResolverImpl( this );
		}
		#endregion

		#region REGISTRATION
		public void Register<TService, TImpl>( Func<IDependencyResolver, TImpl> factory, eReuse reuse )
			where TImpl : TService
		{
			Check.That<PreCondition>().WithId( "261210175201" ).IsNotNull( factory );
			// Keyed by TService, not TImpl, so resolving TImpl finds nothing unless it is
			// registered as well.
			_Add( typeof( TService ), new Registration( r => factory( r ), reuse ) );
		}

		public void RegisterSelf<T>( Func<IDependencyResolver, T> factory, eReuse reuse )
		{
			Check.That<PreCondition>().WithId( "261210175202" ).IsNotNull( factory );
			_Add( typeof( T ), new Registration( r => factory( r ), reuse ) );
		}

		private void _Add( Type service, Registration registration )
		{
			lock ( m_locker )
			{
				List<Registration> list;
				if ( !m_registrations.TryGetValue( service, out list ) )
					m_registrations.Add( service, list = new List<Registration>() );
				list.Add( registration );
			}
		}
		#endregion

		public IDependencyResolver Resolver()
		{
			return m_resolver;
		}

		#region PRIVATE
		private Registration[] _RegistrationsOf( Type service )
		{
			lock ( m_locker )
			{
				List<Registration> list;
				// A copy, so factories run without m_locker held and a concurrent registration
				// cannot change the array in use; an unknown type gives an empty array, so
				// ResolveAll returns an empty list.
				return m_registrations.TryGetValue( service, out list ) ? list.ToArray() : new Registration[0];
			}
		}

		private sealed class ResolverImpl : IDependencyResolver
		{
			private readonly FastIocContainer m_container;

			public ResolverImpl( FastIocContainer container )
			{
				m_container = container;
			}

			public T Resolve<T>()
			{
				var registrations = m_container._RegistrationsOf( typeof( T ) );
				Check.That<PreCondition>().WithId( "261210175203" ).IsTrue( registrations.Length > 0, "No registration for " + typeof( T ).FullName );
				// With two registrations of T, index 1, the later one, wins.
				return (T)registrations[registrations.Length - 1].Get( this );
			}

			public IList<T> ResolveAll<T>()
			{
				return m_container._RegistrationsOf( typeof( T ) ).Select( x => (T)x.Get( this ) ).ToArray();
			}
		}

		private sealed class Registration
		{
			private readonly Func<IDependencyResolver, object> m_factory;
			private readonly eReuse m_reuse;
			private object m_instance;
			private bool m_created;
			private int m_creatingThreadId;

			public Registration( Func<IDependencyResolver, object> factory, eReuse reuse )
			{
				m_factory = factory;
				m_reuse = reuse;
			}

			public object Get( IDependencyResolver resolver )
			{
				if ( m_reuse == eReuse.PerInstance )
					return m_factory( resolver );

				// Locking the registration rather than the container lets different services be
				// created in parallel, while a second thread asking for this one waits for the
				// first instance.
				lock ( this )
				{
					if ( !m_created )
					{
						// The monitor is reentrant, so a factory that resolves its own service on
						// the same thread gets back here; the stored thread id stops that before
						// it recurses.
						Check.That<Invariant>().WithId( "261210175204" ).IsTrue( m_creatingThreadId != Thread.CurrentThread.ManagedThreadId, "Circular dependency" );
						m_creatingThreadId = Thread.CurrentThread.ManagedThreadId;
						try
						{
							m_instance = m_factory( resolver );
							m_created = true;
						}
						finally
						{
							// Reset even when the factory throws; m_created stays false, so the
							// next call runs the factory again.
							m_creatingThreadId = 0;
						}
					}
					return m_instance;
				}
			}
		}
		#endregion
	}
}
