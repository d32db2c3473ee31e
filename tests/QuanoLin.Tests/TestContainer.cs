using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using JsonGen;
using QuanoLin.Mobile;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.CloudMessages;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Entities.Cryptography;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using SQLite;
using UtilsLite;
using UtilsLite.Collections;
using UtilsLite.Patterns;
using UtilsLite.Serialization;

// The test classes share the one container, the database and the app state below: they run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuanoLin.Tests
{
    /// <summary>
    /// The one IoC container of the test run. <see cref="InjectableBase.DependencyResolver"/> can be set only once
    /// per process (as MyApplication does), and the product's statics (CacheExpirationPolicy.Default...) keep the
    /// services they resolved first: so the shared infrastructure is registered here, once, as MyApplication.OnCreate
    /// and _CreateDependencies register it (one clock, one SQLite database on one file, one app state). A test class
    /// registers only its own stand-ins of the cloud and the services specific to it; of two registrations of a
    /// service the last one is resolved. A test that needs a clean database or state calls <see cref="Reset"/>.
    /// </summary>
    internal static class TestContainer
    {
        /// <summary>
        /// One container per process; the DependencyResolver set from it below cannot be replaced
        /// later.
        /// </summary>
        public static readonly FastIocContainer Container = new FastIocContainer(200);

        /// <summary>Stands in for JavaClock: the real time, unless a test fixes another (and sets it back).</summary>
        public static readonly TestClock Clock = new TestClock();

        private static readonly AppState ms_appState = new AppState();
        /// <summary>
        /// A new file name for each run, so two runs at the same time never share a database.
        /// </summary>
        private static readonly string ms_dbFilePath = Path.Combine(Path.GetTempPath(), "QuanoLinTests_" + Guid.NewGuid().ToString("N") + ".db3");

        static TestContainer()
        {
            // MyApplication.OnCreate (the loaders are 002's, in QuanoLin.Droid)
            InjectableBase.ReflectionDisabled.TryInitialize(true);
            // Each TryInitialize sets a once-only static. These come before RegisterAll and the
            // loaders below, in the order MyApplication.OnCreate uses.
            EnumMapper.MapFactory.TryInitialize(new NotThreadSafeMapFactory(capacity: 23));
            EnumHelper.MapFactory.TryInitialize(new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 79));
            JsonParserRegistry.MapFactory.TryInitialize(new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29));
            JsonSerializerRegistry.MapFactory.TryInitialize(new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29));
            ArrayParserFactory.MapFactory.TryInitialize(new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29));
            DictionaryParserFactory.MapFactory.TryInitialize(new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29));
            JsonConvImpl.RegisterAll();
            EnumMapperLoader.Load();
            EnumHelperLoader.Load();
            InjectableBase.EarlyLoadingDisabled.TryInitialize(true);

            // MyApplication._CreateDependencies; here the database file is a temporary one
            var container = Container;
            container.Register<IAppSettings, AppSettings>(_ => new AppSettings("QuanoLinTests"), eReuse.PerApp);
            // One AppState instance, both as itself and wrapped read-only, so services reading the
            // read-only one see what tests set.
            container.RegisterSelf(_ => ms_appState, eReuse.PerApp);
            container.RegisterSelf(_ => new ReadOnlyAppState(ms_appState), eReuse.PerApp);
            container.Register<IJsonConverter, JsonConverter>(_ => new JsonConverter(), eReuse.PerApp);
            // The static Clock itself, so a test that sets Clock.Fixed changes the time every
            // service sees.
            container.Register<IClock, TestClock>(_ => Clock, eReuse.PerApp);
            container.Register<ISQLiteConnectionFactory, SQLiteConnectionFactory>(_ => new SQLiteConnectionFactory(ms_dbFilePath), eReuse.PerApp);
            container.Register<IDatabase, SqlDatabase>(_ => new SqlDatabase(), eReuse.PerApp);
            container.Register<ISqlObjMapper, SqlObjMapper>(_ => new SqlObjMapper(), eReuse.PerApp);
            container.Register<ICoreObjMapper, CoreObjMapper>(_ => new CoreObjMapper(), eReuse.PerApp);

            // the phone (parts 002, 003): stand-ins
            container.Register<ICryptoProvider, TestCryptoProvider>(_ => new TestCryptoProvider(), eReuse.PerApp);
            container.Register<IAppEnvironment, TestAppEnvironment>(_ => new TestAppEnvironment(), eReuse.PerApp);
            container.Register<ICloudNotificationEnrollerFactory, TestCloudNotificationEnrollerFactory>(_ => new TestCloudNotificationEnrollerFactory(), eReuse.PerApp);
            // the data synchronisation loop, which runs with the app in front (MyActivityManager): none here, so nothing to pause
            container.Register<IDataSynchronizationEngine, IDataSynchronizationEngine>(_ => StandIn.Of<IDataSynchronizationEngine>(("Pause", a => DisposableAction.Create(() => { }, () => { }))).As<IDataSynchronizationEngine>(), eReuse.PerApp);

            // Set last, once every shared service is registered.
            InjectableBase.DependencyResolver.TryInitialize(Container.Resolver());

            // Runs at process exit, when no test holds the file any more.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => File.Delete(ms_dbFilePath);
        }

        /// <summary>Sets the container up when the test assembly loads, before any test class, whichever runs first.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize()
        {
            // Runs the static constructor, which the runtime runs at most once, so a later use of
            // TestContainer does not register again.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TestContainer).TypeHandle);
        }

        public static T Resolve<T>() => Container.Resolver().Resolve<T>();

        /// <summary>
        /// Brings the database, the app state and the clock back to those of a first start, through the product's own API:
        /// the rows are deleted through the repositories (RemoveWhere: RemoveAll is not implemented by most of them),
        /// the state as AuthService.SignOut resets it.
        /// </summary>
        public static void Reset()
        {
            var db = Resolve<IDatabase>();
            // A predicate that is always true removes every row of each repository.
            db.Plants.RemoveWhere(_ => true);
            db.PlantData.RemoveWhere(_ => true);
            db.SePlantData.RemoveWhere(_ => true);
            db.MedPlantData.RemoveWhere(_ => true);
            db.SlpPlantData.RemoveWhere(_ => true);
            db.FuncStepItems.RemoveWhere(_ => true);
            db.Logins.RemoveWhere(_ => true);
            db.BusErrors.RemoveWhere(_ => true);
            db.TimeProgs.RemoveWhere(_ => true);
            db.Sequences.RemoveWhere(_ => true);
            db.Preferences.RemoveWhere(_ => true);
            db.Scenarios.RemoveWhere(_ => true);
            db.SlpScenarios.RemoveWhere(_ => true);
            db.PlantSettings.RemoveWhere(_ => true);
            db.SlpTimeProgs.RemoveWhere(_ => true);

            var appState = Resolve<AppState>();
            appState.Reset();
            // Set after Reset, so each test starts outside demo mode whatever Reset leaves.
            appState.DemoMode = false;

            // Null goes back to the real time.
            Clock.Fixed = null;
        }
    }

    #region Stand-ins shared by the test classes

    /// <summary>Stands in for JavaClock (part 002, Android): the real time, unless a test fixes another.</summary>
    internal sealed class TestClock : IClock
    {
        public DateTime? Fixed { get; set; }

        /// <summary>
        /// ToLocalTime treats a Fixed value of unspecified kind as UTC.
        /// </summary>
        public DateTime UtcNow => Fixed ?? DateTime.UtcNow;
        public DateTime Now => UtcNow.ToLocalTime();
    }

    /// <summary>Stands in for AesCryptoProvider (part 003, Android): reversible and deterministic, as the stored keys need.</summary>
    internal sealed class TestCryptoProvider : ICryptoProvider
    {
        /// <summary>
        /// XOR with one byte, then reverse: Decrypt undoes these steps in the opposite order, so
        /// each input comes back as it was. An empty array stays empty.
        /// </summary>
        public byte[] Encrypt(byte[] bytesToEncrypt) => bytesToEncrypt.Select(b => (byte)(b ^ 0x5A)).Reverse().ToArray();
        public byte[] Decrypt(byte[] encryptedBytes) => encryptedBytes.Reverse().Select(b => (byte)(b ^ 0x5A)).ToArray();
    }

    /// <summary>Stands in for AppEnvironment (part 002): an Android phone.</summary>
    internal sealed class TestAppEnvironment : IAppEnvironment
    {
        /// <summary>
        /// The invariant culture, so formatting in tests does not depend on the machine.
        /// </summary>
        public CultureInfo SystemCulture => CultureInfo.InvariantCulture;
        public eMobileOperatingSystemDTO OperatingSystem => eMobileOperatingSystemDTO.ANDROID;
    }

    /// <summary>Stands in for CloudNotificationEnrollerFactory (part 002, Firebase): the enrolment succeeds.</summary>
    internal sealed class TestCloudNotificationEnrollerFactory : ICloudNotificationEnrollerFactory
    {
        public ICloudNotificationEnroller Create() => new Enroller();

        private sealed class Enroller : ICloudNotificationEnroller
        {
            public Task<IResultInfo<Null>> Enroll() => Task.FromResult(ResultInfo.Success());
            public bool IsGoogleApiPresent => true;
        }
    }

    /// <summary>
    /// Stands in for the cloud behind a proxy, or for a service of the phone: answers each call by the answer given
    /// for its name and records it; a call without an answer throws, unless the stand-in is <see cref="Quiet{T}"/>.
    /// </summary>
    public class StandIn : DispatchProxy
    {
        public readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();
        public readonly List<string> Calls = new List<string>();
        private bool m_quiet;

        public static StandIn Of<T>(params (string Name, Func<object[], object> Answer)[] answers)
        {
            // Create returns T, which is not known to be a StandIn, so the cast goes through
            // object.
            var standIn = (StandIn)(object)Create<T, StandIn>();
            foreach (var (name, answer) in answers)
                standIn.Answers[name] = answer;
            return standIn;
        }

        /// <summary>A stand-in that answers every call plainly: a text is the name of its member, bytes go through unchanged.</summary>
        public static T Quiet<T>()
        {
            var standIn = Of<T>();
            standIn.m_quiet = true;
            return standIn.As<T>();
        }

        public T As<T>() => (T)(object)this;

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            // Locked because calls may come from threads other than the test's own.
            lock (Calls)
                Calls.Add(targetMethod.Name);
            // Without quiet, a name with no answer makes the dictionary throw
            // KeyNotFoundException.
            if (!m_quiet || Answers.ContainsKey(targetMethod.Name))
                return Answers[targetMethod.Name](args);

            if (targetMethod.ReturnType == typeof(string))
                return targetMethod.Name.Replace("get_", string.Empty);
            if (targetMethod.ReturnType == typeof(byte[]))
                return args[0];
            if (targetMethod.ReturnType == typeof(CultureInfo))
                return CultureInfo.InvariantCulture;
            // A value type gets its default, such as 0 or false; any other type gets null.
            return targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }
    }

    #endregion
}
