/*
 * Checks the UtilsLite precondition chain, the IoC container's reuse modes and field injection
 * through InjectableBase. The injection test registers into TestContainer's process-wide
 * container, which InjectableBase resolves through.
 */
using System;

using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using Xunit;

namespace QuanoLin.Tests
{
    public class UtilsLiteCoreTests
    {
        [Fact]
        public void A_failed_check_throws_the_exception_of_its_condition_with_its_id()
        {
            // The first check in the chain passes; only the second, under its own id, fails, so
            // the exception must carry that later id.
            var ex = Assert.Throws<ViolatedPreConditionException>(
                () => Check.That<PreCondition>().WithId("261210180001").IsNotNull("ok").WithId("261210180002").IsNotNull<object>(null));

            Assert.Equal("261210180002", ex.CheckId);
            Assert.Contains("261210180002", ex.Message);
        }

        [Fact]
        public void Each_condition_kind_throws_its_own_exception()
        {
            Assert.Throws<ViolatedPostConditionException>(() => Check.That<PostCondition>().WithId("261210180003").IsTrue(false));
            // With trim set, a single space counts as empty.
            Assert.Throws<ViolatedInvariantException>(() => Check.That<Invariant>().WithId("261210180004").IsNotNullOrEmpty(" ", trim: true));
            // An empty array also counts as empty.
            Assert.Throws<ViolatedAssertionException>(() => Check.That<Assertion>().WithId("261210180005").IsNotNullOrEmpty(new int[0]));
        }

        [Fact]
        public void The_container_gives_one_instance_PerApp_and_a_new_one_PerInstance()
        {
            // PerApp returns one shared instance on every Resolve; PerInstance builds a new one
            // each time.
            var container = new FastIocContainer(4);
            container.Register<IClock, FixedClock>(_ => new FixedClock(), eReuse.PerApp);
            container.RegisterSelf(_ => new FixedClock(), eReuse.PerInstance);
            var resolver = container.Resolver();

            Assert.Same(resolver.Resolve<IClock>(), resolver.Resolve<IClock>());
            Assert.NotSame(resolver.Resolve<FixedClock>(), resolver.Resolve<FixedClock>());
        }

        [Fact]
        public void An_Injectable_field_resolves_through_the_resolver_InjectableBase_holds()
        {
            // TestContainer sets the resolver for the whole process, as MyApplication sets it
            TestContainer.Container.Register<IProbe, Probe>(_ => new Probe(), eReuse.PerApp);

            var holder = new ProbeUser();

            // The field's value and a direct Resolve through the same resolver must be one object,
            // because Probe is registered PerApp.
            Assert.Same(InjectableBase.DependencyResolver._.Resolve<IProbe>(), holder.Probe._);
        }

        private sealed class FixedClock : IClock
        {
            /// <summary>
            /// A constant instant, so any code reading the clock gets the same value on every call.
            /// </summary>
            public DateTime UtcNow { get { return new DateTime(2026, 12, 10, 17, 0, 0, DateTimeKind.Utc); } }
            /// <summary>
            /// Now is derived from UtcNow, so it depends on the machine's time zone.
            /// </summary>
            public DateTime Now { get { return UtcNow.ToLocalTime(); } }
        }

        private interface IProbe
        {
        }

        private sealed class Probe : IProbe
        {
        }

        private sealed class ProbeUser : InjectableBase
        {
            public readonly Injectable<IProbe> Probe = new Injectable<IProbe>();
        }
    }
}
