using System;
using System.Linq;
using System.Reflection;

using UtilsLite.Diagnostics;

namespace UtilsLite.Patterns
{
	/// <summary>
	/// Base of a class with one instance, <see cref="Instance"/>: <c>class X : Singleton&lt;X&gt;</c>, with a private constructor
	/// and a nested <c>protected class Factory : IFactory</c> that creates it.
	/// </summary>
	public abstract class Singleton<T> : DiagnosableObject
		where T : Singleton<T>
	{
		public interface IFactory
		{
			T Create();
		}

		private static readonly Lazy<T> ms_instance = new Lazy<T>( _Create );

		public static T Instance
		{
			get
			{
				return ms_instance.Value;
			}
		}

		private static T _Create()
		{
			var factoryType = typeof( T ).GetNestedTypes( BindingFlags.Public | BindingFlags.NonPublic )
				.FirstOrDefault( x => typeof( IFactory ).IsAssignableFrom( x ) );
			Check.That<Assertion>().WithId( "261210175401" ).IsNotNull( factoryType, typeof( T ).FullName + " has no nested IFactory" );

			var factory = (IFactory)Activator.CreateInstance( factoryType, true );
			return factory.Create();
		}
	}
}
