using System.Reflection;

using UtilsLite.Diagnostics;

namespace UtilsLite.Patterns
{
	/// <summary>
	/// Base of the classes whose dependencies are <see cref="Injectable{T}"/> fields; holds the resolver they all resolve through.
	/// Unless <see cref="ReflectionDisabled"/> or <see cref="EarlyLoadingDisabled"/> is set, the constructor resolves
	/// the <see cref="Injectable{T}"/> fields at once (when a resolver is set), so a missing registration shows up early.
	/// </summary>
	public abstract class InjectableBase : DiagnosableObject
	{
		#region STATIC SETTINGS
		/// <summary>The resolver every <see cref="Injectable{T}"/> resolves through; set once, by the application.</summary>
		public static readonly SettableOnce<IDependencyResolver> DependencyResolver = new SettableOnce<IDependencyResolver>();

		/// <summary>When true, no reflection is used on the instances (so no early loading).</summary>
		public static readonly SettableOnce<bool> ReflectionDisabled = new SettableOnce<bool>();

		/// <summary>When true, the <see cref="Injectable{T}"/> fields are resolved at their first use only.</summary>
		public static readonly SettableOnce<bool> EarlyLoadingDisabled = new SettableOnce<bool>();
		#endregion

		#region CTOR
		protected InjectableBase()
		{
			if ( ReflectionDisabled._ || EarlyLoadingDisabled._ || DependencyResolver._ == null )
				return;

			// the fields of the derived classes are initialized before this constructor runs
			for ( var type = GetType(); type != typeof( InjectableBase ); type = type.BaseType )
			{
				foreach ( var field in type.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					var injectable = field.GetValue( this ) as IEarlyLoadable;
					if ( injectable != null )
						injectable._Load();
				}
			}
		}
		#endregion

		#region RESOLUTION
		internal static T _Resolve<T>()
		{
			var resolver = DependencyResolver._;
			Check.That<Assertion>().WithId( "261210175301" ).IsNotNull( resolver, "InjectableBase.DependencyResolver is not set" );
			return resolver.Resolve<T>();
		}

		internal static System.Collections.Generic.IList<T> _ResolveAll<T>()
		{
			var resolver = DependencyResolver._;
			Check.That<Assertion>().WithId( "261210175302" ).IsNotNull( resolver, "InjectableBase.DependencyResolver is not set" );
			return resolver.ResolveAll<T>();
		}
		#endregion
	}

	/// <summary>
	/// A dependency that <see cref="InjectableBase"/> resolves in its constructor.
	/// </summary>
	internal interface IEarlyLoadable
	{
		void _Load();
	}
}
