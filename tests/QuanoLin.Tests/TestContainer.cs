using UtilsLite;
using UtilsLite.Patterns;

namespace QuanoLin.Tests
{
    /// <summary>
    /// The one IoC container of the test run. <see cref="InjectableBase.DependencyResolver"/> can be set only once
    /// per process (as MyApplication does), so every test class registers its services here, in its static constructor;
    /// of two registrations of a service the last one is resolved.
    /// </summary>
    internal static class TestContainer
    {
        public static readonly FastIocContainer Container = new FastIocContainer(32);

        static TestContainer()
        {
            InjectableBase.DependencyResolver.TryInitialize(Container.Resolver());
        }
    }
}
