/*
 * Starts the Android application process. OnCreate sets up performance tracing, shared map
 * factories, a background warm-up of JSON and enum registries, file and debug logging, crash hooks
 * and message type registration. It then builds the IoC container in _CreateDependencies and
 * publishes its resolver through InjectableBase before resolving any service. After that it runs
 * the bootstrapper, sets the current font manager and style sheet, migrates the secure store,
 * starts the async operation queue and hooks server certificate validation. Objects created at
 * construction (settings, app state, paths, secure store, device data) are handed to the container
 * as shared instances, and event handlers react to queue changes, failed background operations and
 * unhandled exceptions.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using BrineNex.Common.Communications.Broker;
using BrineNex.Common.Communications.CloudMessages;
using BrineNex.Common.Communications.Models;
using BrineNex.Mobile.Presentation.Reports;
using BrineNex.Mobile.WiFiConfiguration;
using QuanoLin.Mobile.Bridge;
using QuanoLin.Mobile.Bridge.Cryptography;
using QuanoLin.Mobile.Bridge.WiFiConfiguration;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.CloudMessages;
using QuanoLin.Mobile.Communications.Broker;
using QuanoLin.Mobile.Communications.Infrastructure;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Configuration;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Broker;
using QuanoLin.Mobile.Core.CloudMessages;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Demo;
using QuanoLin.Mobile.Demo.Infrastructure;
using QuanoLin.Mobile.Entities.Cryptography;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.NewWiFiConfiguration;
using QuanoLin.Mobile.Presentation.Home;
using QuanoLin.Mobile.Presentation.Infrastructure;
using QuanoLin.Mobile.Presentation.MedHome;
using QuanoLin.Mobile.Presentation.MedSettings;
using QuanoLin.Mobile.Presentation.Places;
using QuanoLin.Mobile.Presentation.Reports;
using QuanoLin.Mobile.Presentation.SeHome;
using QuanoLin.Mobile.Presentation.SeSettings;
using QuanoLin.Mobile.Presentation.Site;
using QuanoLin.Mobile.Presentation.SlpHome;
using QuanoLin.Mobile.Presentation.SlpSettings;
using QuanoLin.Mobile.Presentation.Styles;
using QuanoLin.Mobile.Repositories.SQLiteDb;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using JsonGen;
using UtilsLite;
using UtilsLite.Collections;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Droid.FragmentHelper;
using UtilsLite.Droid.JsonParcelable;
using UtilsLite.Droid.RestorableState;
using UtilsLite.IO;
using UtilsLite.Messaging;
using UtilsLite.Patterns;
using UtilsLite.Serialization;
using UtilsLite.Threading;
using SQLite;
using JsonSerializer = QuanoLin.Mobile.Infrastructure.JsonSerializer;

namespace QuanoLin.Mobile
{
    /// <summary>
    /// The Name given here is the MyAppName constant below, so the Java class name registered for
    /// this Application must match that string. Backups of app data are turned off.
    /// </summary>
    [Application(Name = MyAppName, AllowBackup = false)]
    public class MyApplication : Application
    {
        /// <summary>
        /// Must stay a compile-time constant because the Application attribute above reads it.
        /// </summary>
        public const string MyAppName = "com.calvidex.velis.quanoLin.mobile.MyApplication";
        /// <summary>
        /// Static logger shared by every instance method; used for the startup banner and the
        /// display metrics dump.
        /// </summary>
        private static readonly LoggerProxy ms_logger = new LoggerProxy(typeof(MyApplication));
        /// <summary>
        /// Used as the key for DroidAppSettings and SecureStore, as the ProxySettings identifier,
        /// and as the first token of the unhandled-exception flag text.
        /// </summary>
        public const string AppId = "com.calvidex.velis";
        public const string LoginActivityName = "com.calvidex.velis.quanoLin.mobile.LoginActivity";
        public const string AppLauncherActivityName = "com.calvidex.velis.quanoLin.mobile.AppLauncherActivity";
        /// <summary>
        /// The full global:: path is needed because this constant has the same name as its enum
        /// type.
        /// </summary>
        public const ScreenOrientation ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;

        /// <summary>
        /// Assigned in OnCreate only after the async operation queue has been started.
        /// _Handle_AsyncOperationQueue_OperationCompleted reads it to decide whether to post a
        /// notification.
        /// </summary>
        private IAppForegroundStateManager m_appForegroundStateManager; // Singleton = PerApp

        /// <summary>
        /// The single AppState that the container returns for AppState. ReadOnlyAppState wraps it,
        /// and the proxy URL lambdas read its AppOptions on each call.
        /// </summary>
        private readonly AppState m_appState = new AppState();

        /// <summary>
        /// Registered as IAppSettings. After the container is built, OnCreate gives it a
        /// ReadOnlyAppState view of m_appState.
        /// </summary>
        private readonly DroidAppSettings m_appSettings = new DroidAppSettings(AppId);
        /// <summary>
        /// Registered as IWiFiConfigSettings. On the fake Wi-Fi path it also supplies the SSID
        /// passed to FakeWiFiManager.
        /// </summary>
        private readonly WiFiConfigSettings m_wiFiConfigSettings = new WiFiConfigSettings();
        private readonly LazyInjectable<IX509CertificateValidator> m_x509CertificateValidator = new LazyInjectable<IX509CertificateValidator>();

        /// <summary>
        /// One AppPaths instance supplies the log file paths, the database path, the
        /// unhandled-exception flag path and the IAppPaths registration.
        /// </summary>
        private readonly AppPaths m_appPaths = new AppPaths();
        /// <summary>
        /// Device values are read once from Build when the object is constructed. They are reused
        /// for MobileDeviceInfo, where the SDK level is passed as a string, and for the crash flag
        /// text.
        /// </summary>
        private readonly int m_sdkVersion = (int)Build.VERSION.SdkInt;
        private readonly string m_manufacturer = Build.Manufacturer;
        private readonly string m_model = Build.Model;
        /// <summary>
        /// Shared with the container as ISecureStore. The background warm-up task in OnCreate also
        /// touches it directly, so the same object is used from two threads during startup.
        /// </summary>
        private readonly SecureStore m_secureStore = new SecureStore(AppId, isAndroid: true);

        /// <summary>
        /// Xamarin.Android needs this JNI handle constructor for Application subclasses, because
        /// the runtime uses it to create the managed peer of the Java object.
        /// </summary>
        public MyApplication(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Selects which Wi-Fi and gateway registration implementations _CreateDependencies
        /// registers. While it returns false, the else branch registers WiFiManager,
        /// WiFiConfigManager and GwRegistrationProxyAdapter.
        /// </summary>
        private static bool _UseFakeWiFiConfig()
        {
            return false;
        }

        /// <summary>
        /// The order matters. Map factories are set before the warm-up task starts, logging exists
        /// before the first log line, and the resolver is published before any service is resolved.
        /// The queue handlers are attached before Start, and certificate validation is hooked after
        /// the container is ready.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            // Clears any earlier events so the markers recorded from here to OnCreate.End cover
            // only this startup.
            PerfEvents.Clear();
            PerfEvents.Start();
            PerfEvents.Add("MyApplication.OnCreate.Begin");

            // Done before anything else so that the flag is fixed before any injectable type is
            // created.
            InjectableBase.ReflectionDisabled.TryInitialize(true);

            // The enum mapper gets a non-concurrent factory, while the helper and JSON registries
            // get concurrent ones. All six are assigned before the background task below can load
            // them.
            EnumMapper.MapFactory.Value = new NotThreadSafeMapFactory(capacity: 23);
            EnumHelper.MapFactory.Value = new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 79);
            JsonParserRegistry.MapFactory.Value = new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29);
            JsonSerializerRegistry.MapFactory.Value = new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29);
            ArrayParserFactory.MapFactory.Value = new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29);
            DictionaryParserFactory.MapFactory.Value = new ConcurrentMapFactory(concurrencyLevel: 4, initialCapacity: 29);

            // A long-running task fills JSON converters, the secure store password and enum maps
            // off the startup thread. OnCreate does not wait for it, so this work overlaps
            // everything that follows. Each step sits in its own PerfEvents scope, so its duration
            // is recorded under that name.
            Task.Factory.StartNew(() =>
            {
                using (PerfEvents.AddScope("__JsonConvImpl.RegisterAll"))
                {
                    JsonConvImpl.RegisterAll();
                }

                using (PerfEvents.AddScope("__SecureStoreLoader"))
                {
                    // ReSharper disable once UnusedVariable
                    var pwd = m_secureStore.CryptoPassword();
                }

                using (PerfEvents.AddScope("__EnumMapperLoader"))
                {
                    EnumMapperLoader.Load();
                }

                using (PerfEvents.AddScope("__EnumHelperLoader"))
                {
                    EnumHelperLoader.Load();
                }
            }, TaskCreationOptions.LongRunning).FireAndForget();

            // Runs on the thread executing OnCreate, which Android makes the main thread.
            ThreadHelper.EnsureInitialized();

            // The handler is attached before ExceptionManager is initialized. Its body is empty,
            // so failed checks get no handling from this class.
            Check.CheckFailed += _Handle_Check_CheckFailed;
            ExceptionManager.EnsureInitialized();

            // Hooked before the logging and container setup below, so a crash later in startup
            // still writes the flag file.
            AppDomain.CurrentDomain.UnhandledException += _Handle_CurrentDomain_UnhandledException;

            // Each log file is capped at 1024 × 1024 = 1,048,576 bytes, and up to 5 files are kept
            // per appender.
            const int CMaxFileSize = 1024 * 1024/*1MB*/;
            const byte CMaxFilesToKeep = 5;

            ITxtFileAppender logTxtFileAppender = new TxtFileAppender(m_appPaths.LogFilePath)
                                                    .WithMaxFileSize(CMaxFileSize)
                                                    .WithMaxFilesToKeep(CMaxFilesToKeep);

            var exceptionsTxtFileAppender = new TxtFileAppender(m_appPaths.ExceptionsLogFilePath)
                                                    .WithMaxFileSize(CMaxFileSize)
                                                    .WithMaxFilesToKeep(CMaxFilesToKeep);

            ITxtFileAppender unhandledExceptionsTxtFileAppender = new TxtFileAppender(m_appPaths.UnhandledExceptionsLogFilePath)
                                                    .WithMaxFileSize(CMaxFileSize)
                                                    .WithMaxFilesToKeep(CMaxFilesToKeep);

            Logger.AddLogger(new TxtLogWriter(logTxtFileAppender)); //{optional-tag} -> TxtLogWriter
            // The exceptions writer passes two predicates. The first always returns false and the
            // second accepts every context.
            Logger.AddLogger(new TxtLogWriter(exceptionsTxtFileAppender), "exceptions", (impl, context) => false, (impl, context) => true);
            // Same shape as the exceptions writer, except that the second predicate accepts only
            // contexts whose ExceptionKind is Unhandled. This file therefore gets unhandled
            // exceptions only.
            Logger.AddLogger(new TxtLogWriter(unhandledExceptionsTxtFileAppender), "unhandled-exceptions", (impl, context) => false,
                             (impl, context) => context.ExceptionKind == eExceptionKind.Unhandled);
            Logger.AddLogger(new DebugLogWriter());

            // Start at All. Because onDebug is true, the level is raised to AllPlusTestData near
            // the end of OnCreate.
            Logger.LoggingLevel = eLoggingLevel.All;

            Logger.Culture.TryInitialize(CultureInfo.GetCultureInfo("it-IT"));

            // Fixed at true. It makes EarlyLoadingDisabled initialize with true and triggers the
            // AllPlusTestData logging level below.
            var onDebug = true;

            InjectableBase.EarlyLoadingDisabled.TryInitialize(onDebug || PerfEvents.Enabled);

            // The banner includes the executing assembly version, formatted through FormatMe.
            ms_logger.WriteInfo("+++ APPLICATION STARTED ({0})".FormatMe(Assembly.GetExecutingAssembly().GetName().Version));

            _LogDisplayMetrics();

            // Broker messages are keyed by simple type name and cloud messages by full type name.
            // Each registration takes only the subclasses of its base type from that base type's
            // assembly.
            MessageTypeRegistry.RegisterAssembly(typeof(BrokerMessage).Assembly, type => type.GetSimpleName(), type => type.IsSubclassOf(typeof(BrokerMessage)));
            MessageTypeRegistry.RegisterAssembly(typeof(CloudMessage).Assembly, type => type.FullName, type => type.IsSubclassOf(typeof(CloudMessage)));

            FastIocContainer container;

            using (PerfEvents.AddScope("IoC configuration"))
            {
                // The container capacity and every registration are set up in _CreateDependencies;
                // the scope times that work.
                container = _CreateDependencies(); //IoC configuration
            }

            // The resolver is taken once and used for all of the Resolve calls in the rest of
            // OnCreate.
            IDependencyResolver resolver = container.Resolver();
            
            // Published before the first Resolve below, so anything that looks up dependencies
            // through InjectableBase finds this resolver.
            InjectableBase.DependencyResolver.Value = resolver; //cached - il risolutore può essere impostato una sola volta
            // AppSettings gets the same ReadOnlyAppState the container hands out, rather than
            // access to the writable AppState.
            m_appSettings.AppState = resolver.Resolve<ReadOnlyAppState>();

            using (PerfEvents.AddScope("IAppBootstrapper.Run"))
            {
                // The bootstrapper runs before FontManager and StyleSheet are set and before the
                // secure store migration below.
                resolver.Resolve<IAppBootstrapper>().Run();
            }

            // FontManagerImpl is built with the resolved IStyleSheet, so resolving it here also
            // creates the style sheet that StyleSheet.Current then receives.
            FontManager.Current = resolver.Resolve<IFontManager>();
            StyleSheet.Current = resolver.Resolve<IStyleSheet>();

            using (PerfEvents.AddScope("Migrate SecureStore"))
            {
                resolver.Resolve<ISecureStore>().MigrateIfNeeded();
            }

            using (PerfEvents.AddScope("Resolve IDataSynchronizationEngine"))
            {
                // Resolved only to create the engine now; the returned instance is not kept here.
                resolver.Resolve<IDataSynchronizationEngine>();
            }

            using (PerfEvents.AddScope("Resolve IAsyncOperationQueue"))
            {
                var operationQueue = resolver.Resolve<IAsyncOperationQueue>();
                // Both handlers are attached before Start, so events raised once the queue runs
                // reach them.
                operationQueue.PendingOperationsChanged += _Handle_AsyncOperationQueue_PendingOperationsChanged;
                operationQueue.OperationCompleted += _Handle_AsyncOperationQueue_OperationCompleted;
                operationQueue.Start();
            }

            m_appForegroundStateManager = resolver.Resolve<IAppForegroundStateManager>();

            IDatabase dbWrapper;
            using (PerfEvents.AddScope("Resolve IDatabase"))
            {
                dbWrapper = resolver.Resolve<IDatabase>();
            }

            using (PerfEvents.AddScope("Logins.TryGetMostRecent"))
            {
                // If there is no stored login, the block does nothing. Otherwise the options for
                // that user name decide whether the migration flag is cleared and the migration
                // run again after the earlier MigrateIfNeeded call.
                var recentLogin = dbWrapper.Logins.TryGetMostRecent();

                if (recentLogin != null && AppOptions.FromUser(recentLogin.UserName).ResetMigrationFlag)
                {
                    var secureStore = resolver.Resolve<ISecureStore>();
                    secureStore.ResetMigrationFlag();
                    secureStore.MigrateIfNeeded();
                }
            }

            // Added with +=, so this handler joins any other callbacks on the process-wide
            // ServicePointManager.
            ServicePointManager.ServerCertificateValidationCallback += _OnServerCertificateValidation;

            if (onDebug)
            {
                Logger.LoggingLevel = eLoggingLevel.AllPlusTestData;
            }

            // The network callback is registered only when the device is below Lollipop.
            if (!DroidVersion.IsAndroidLollipopOrAbove())
            {
                WiFiNetworks.RegisterNetworkCallback();
            }

            PerfEvents.Add("MyApplication.OnCreate.End");
        }

        /// <summary>
        /// Builds every registration; nothing is resolved until OnCreate takes the resolver. Most
        /// services use PerApp reuse, while view models and AsyncOperationRunner use PerInstance.
        /// Several registrations hand out objects owned by this class (settings, app state, paths,
        /// secure store) or static instances (CountryCache.Instance, WorkerPool.Default) instead of
        /// new ones.
        /// </summary>
        private FastIocContainer _CreateDependencies()
        {
            var container = new FastIocContainer(200);

            // The URL lambda is evaluated on each call, so a change to AppOptions in m_appState
            // changes the server. For example, a ServerUrl result X yields X + "/api" here and X +
            // "/broker" for the broker settings.
            container.Register<IProxySettings, ProxySettings>(_ => new ProxySettings(() => m_appSettings.ServerUrl(m_appState.AppOptions) + "/api", AppId), eReuse.PerApp);
            container.Register<IBrokerConnectionSettings, BrokerConnectionSettings>(_ => new BrokerConnectionSettings(() => m_appSettings.ServerUrl(m_appState.AppOptions) + "/broker"), eReuse.PerApp);

            container.Register<IAppSettings, AppSettings>(_ => m_appSettings, eReuse.PerApp);
            container.Register<IWiFiConfigSettings, WiFiConfigSettings>(_ => m_wiFiConfigSettings, eReuse.PerApp);

            container.RegisterSelf(_ => m_appState, eReuse.PerApp);
            container.RegisterSelf(_ => new ReadOnlyAppState(m_appState), eReuse.PerApp);

            container.Register<IMessageParser, MessageParser>(_ => new MessageParser(), eReuse.PerApp);

            container.RegisterSelf(_ => new PlacesSearchViewModel(), eReuse.PerInstance);

            container.Register<IGoogleMapsApiRestMethodFactory, GoogleMapsApiRestMethodFactory>(ctx =>
                new GoogleMapsApiRestMethodFactory(ctx.Resolve<IConnectivityChecker>()), eReuse.PerApp);

            // Each proxy is layered: the real proxy is wrapped by its Demo variant, which is
            // wrapped by the AuthTokenRenewal variant that callers receive. Report and Geoname
            // proxies skip the Demo layer.
            container.Register<IBusErrorProxy, BusErrorProxyWithAuthTokenRenewal>(_ => new BusErrorProxyWithAuthTokenRenewal(
                new BusErrorProxyDemo(new BusErrorProxy())), eReuse.PerApp);

            container.Register<IDiagnosticProxy, DiagnosticProxyWithAuthTokenRenewal>(_ => new DiagnosticProxyWithAuthTokenRenewal(
                new DiagnosticProxyDemo(new DiagnosticProxy())), eReuse.PerApp);

            container.Register<IMobileAppProxy, MobileAppProxyWithAuthTokenRenewal>(_ => new MobileAppProxyWithAuthTokenRenewal(
                new MobileAppProxyDemo(new MobileAppProxy())), eReuse.PerApp);

            container.Register<IAccountProxy, AccountProxyWithAuthTokenRenewal>(_ => new AccountProxyWithAuthTokenRenewal(
                new AccountProxyDemo(new AccountProxy())), eReuse.PerApp);

            container.Register<IPlantProxy, PlantProxyWithAuthTokenRenewal>(_ => new PlantProxyWithAuthTokenRenewal(
                new PlantProxyDemo(new PlantProxy())), eReuse.PerApp);

            container.Register<ISePlantDataProxy, SePlantDataProxyWithAuthTokenRenewal>(_ => new SePlantDataProxyWithAuthTokenRenewal(new SePlantDataProxyDemo(new SePlantDataProxy())), 
                                                                                        eReuse.PerApp);
            container.Register<IMedPlantDataProxy, MedPlantDataProxyWithAuthTokenRenewal>(_ => new MedPlantDataProxyWithAuthTokenRenewal(new MedPlantDataProxyDemo(new MedPlantDataProxy())), 
                                                                                        eReuse.PerApp);
            container.Register<ISlpPlantDataProxy, SlpPlantDataProxyWithAuthTokenRenewal>(_ => new SlpPlantDataProxyWithAuthTokenRenewal(new SlpPlantDataProxyDemo(new SlpPlantDataProxy())), 
                                                                                        eReuse.PerApp);
            container.Register<IPlantDataProxy, PlantDataProxyWithAuthTokenRenewal>(_ => new PlantDataProxyWithAuthTokenRenewal(new PlantDataProxyDemo(new PlantDataProxy())), 
                                                                                        eReuse.PerApp);
            container.Register<ITimeProgProxy, TimeProgProxyWithAuthTokenRenewal>(_ => new TimeProgProxyWithAuthTokenRenewal(
                new TimeProgProxyDemo(new TimeProgProxy())), eReuse.PerApp);

            container.Register<ISlpTimeProgProxy, SlpTimeProgProxyWithAuthTokenRenewal>(_ => new SlpTimeProgProxyWithAuthTokenRenewal(
                                                                                        new SlpTimeProgProxyDemo(new SlpTimeProgProxy())), eReuse.PerApp);

            container.Register<IReportProxy, ReportProxyWithAuthTokenRenewal>(_ => new ReportProxyWithAuthTokenRenewal(new ReportProxy()), eReuse.PerApp);
            container.Register<IGeonameProxy, GeonameProxyWithAuthTokenRenewal>(_ => new GeonameProxyWithAuthTokenRenewal(
                new GeonameProxy()), eReuse.PerApp);

            container.Register<IGeonameProxyAdapter, GeonameProxyAdapter>(_ => new GeonameProxyAdapter(), eReuse.PerApp);

            container.Register<IGwRegistrationProxy, GwRegistrationProxyWithAuthTokenRenewal>(_ => new GwRegistrationProxyWithAuthTokenRenewal(
                new GwRegistrationProxyDemo(new GwRegistrationProxy())), eReuse.PerApp);

            container.Register<IMobileDeviceEventProxy, MobileDeviceEventProxy>(_ => new MobileDeviceEventProxy(), eReuse.PerApp);

            container.Register<IWiFiConfigTextProvider, WiFiConfigTextProvider>(e => new WiFiConfigTextProvider(), eReuse.PerApp);

            container.RegisterSelf(e => new WiFiConfigWizardHelper(), eReuse.PerApp);

            container.RegisterSelf(e => new FakeWiFiConfigProvider(), eReuse.PerApp);

            container.Register<IWiFiConfigParser, WiFiConfigParser>(e => new WiFiConfigParser(), eReuse.PerApp);

            // Several IDataSynchronizationExecutor implementations are registered under the same
            // interface. The PerfEvents executor is added only when PerfEvents is enabled.
            container.Register<IDataSynchronizationEngine, DataSynchronizationEngine>(_ => new DataSynchronizationEngine(), eReuse.PerApp);
            container.Register<IDataSynchronizationExecutor, VelisDataSynchronizationExecutor>(_ => new VelisDataSynchronizationExecutor(), eReuse.PerApp);
            container.Register<IDataSynchronizationExecutor, SuperEffDataSynchronizationExecutor>(_ => new SuperEffDataSynchronizationExecutor(), eReuse.PerApp);
            container.Register<IDataSynchronizationExecutor, MedDataSynchronizationExecutor>(_ => new MedDataSynchronizationExecutor(), eReuse.PerApp);

            container.Register<IDataSynchronizationExecutor, SplitLongPipeDataSynchronizationExecutor>(_ => new SplitLongPipeDataSynchronizationExecutor(), eReuse.PerApp);

            if (PerfEvents.Enabled)
            {
                container.Register<IDataSynchronizationExecutor, PerfEventsSynchronizationExecutor>(_ => new PerfEventsSynchronizationExecutor(), eReuse.PerApp);
            }

            container.Register<IGeolocationService, GeolocationService>(_ => new GeolocationService(), eReuse.PerApp);

            container.Register<IScenarioService, ScenarioService>(e => new ScenarioService(), eReuse.PerApp);
            // AuthService is registered as itself, and IAuthService and IAuthTokenRenewalService
            // resolve through that registration instead of constructing their own AuthService.
            container.RegisterSelf(e => new AuthService(), eReuse.PerApp);

            container.Register<IAuthService, AuthService>(e => e.Resolve<AuthService>(), eReuse.PerApp);

            container.Register<IAuthTokenRenewalService, AuthService>(e => e.Resolve<AuthService>(), eReuse.PerApp);

            container.Register<IPlantService, PlantService>(e => new PlantService(), eReuse.PerApp);
            container.Register<ITimeProgService, TimeProgService>(e => new TimeProgService(), eReuse.PerApp);
            container.Register<ISlpTimeProgService, SlpTimeProgService>(e => new SlpTimeProgService(), eReuse.PerApp);

            container.Register<IDiagnosticService, DiagnosticService>(e => new DiagnosticService(), eReuse.PerApp);

            // Takes this Application and the resolved IStyleSheet, so the style sheet is built
            // first whenever the font manager is resolved.
            container.Register<IFontManager, FontManagerImpl>(e => new FontManagerImpl(this, e.Resolve<IStyleSheet>()), eReuse.PerApp);
            container.Register<IMessageBox, CustomMessageBox>(e => new CustomMessageBox(), eReuse.PerApp);

            // As with AuthService, IAppForegroundStateManager resolves through this
            // self-registration. OnCreate stores that result in m_appForegroundStateManager.
            container.RegisterSelf(e => new MyActivityManager(), eReuse.PerApp);

            container.Register<IAppForegroundStateManager, MyActivityManager>(e => e.Resolve<MyActivityManager>(), eReuse.PerApp);

            container.Register<IBrokerConnection, BrokerConnection>(e => new BrokerConnection(), eReuse.PerApp);

            container.Register<IBrokerChannel, BrokerChannel>(e => new BrokerChannel(), eReuse.PerApp);

            container.Register<IBrokerChannelDialer, BrokerChannelDialerFake>(e => new BrokerChannelDialerFake(), eReuse.PerApp);

            container.Register<IRestMethodFactory, RestMethodFactory>(e => new RestMethodFactory(), eReuse.PerApp);
            container.Register<IHttpUtils, HttpUtils>(e => new HttpUtils(), eReuse.PerApp);

            container.Register<ILoginWorkflow, LoginWorkflow>(e => new LoginWorkflow(), eReuse.PerApp);

            container.Register<IJsonConverter, JsonConverter>(e => new JsonConverter(), eReuse.PerApp);

            container.Register<IClock, JavaClock>(e => new JavaClock(), eReuse.PerApp);

            // The connection factory is bound to the database path that AppPaths gives for the
            // value passed.
            container.Register<ISQLiteConnectionFactory, SQLiteConnectionFactory>(ctx =>
                                                         new SQLiteConnectionFactory(m_appPaths.GetDbFilePath(6)), eReuse.PerApp);
            
            container.Register<IDatabase, SqlDatabase>(e => new SqlDatabase(), eReuse.PerApp);

            // Hands out the same SecureStore that OnCreate's background task reads, so startup
            // migration and the warm-up share one object.
            container.Register<ISecureStore, SecureStore>(e => m_secureStore, eReuse.PerApp);
            // The cache decorator wraps a single AesCryptoProvider.
            container.Register<ICryptoProvider, AesCryptoProviderCache>(e => new AesCryptoProviderCache(new AesCryptoProvider()), eReuse.PerApp);

            container.Register<IAppPaths, AppPaths>(e => m_appPaths, eReuse.PerApp);

            container.Register<IReportService, ReportService>(e => new ReportService(), eReuse.PerApp);
            container.Register<IMarketService, MarketService>(e => new MarketService(), eReuse.PerApp);

            container.Register<IFtpUploader, FtpUploader>(e => new FtpUploader(), eReuse.PerApp);

            container.Register<IFileSystem, FileSystem>(e => new FileSystem(), eReuse.PerApp);

            container.Register<IDemoEnvironment, DemoEnvironment>(e => new DemoEnvironment(), eReuse.PerApp);
            container.Register<IDemoBootstrapper, DemoBootstrapper>(e => new DemoBootstrapper(), eReuse.PerApp);

            container.Register<ICloudNotificationEnrollerFactory, CloudNotificationEnrollerFactory>(_ => new CloudNotificationEnrollerFactory(), eReuse.PerApp);

            container.Register<IAppEnvironment, AppEnvironment>(e => new AppEnvironment(eMobileOperatingSystemDTO.Android), eReuse.PerApp);
            // Uses the Build values captured when the object was constructed, with the SDK level
            // converted to a string.
            container.Register<IMobileDeviceInfo, MobileDeviceInfo>(e => new MobileDeviceInfo(m_manufacturer, m_model, (m_sdkVersion.ToString())), eReuse.PerApp);

            container.Register<IChartViewModel, ChartViewModel>(e => new ChartViewModel(), eReuse.PerInstance);
            container.Register<ISiteViewModel, SiteViewModel>(e => new SiteViewModel(), eReuse.PerInstance);

            container.Register<IAsyncOperationQueue, AsyncOperationQueue>(e => new AsyncOperationQueue(), eReuse.PerApp);
            // ConnectivityChecker receives this Application as its context;
            // GoogleMapsApiRestMethodFactory above depends on it.
            container.Register<IConnectivityChecker, ConnectivityChecker>(e => new ConnectivityChecker(this), eReuse.PerApp);

            container.Register<IWebClient, DroidWebClientImpl>(e => new DroidWebClientImpl(), eReuse.PerApp);

            container.Register<IRemainingTimeTextProvider, RemainingTimeTextProvider>(e => new RemainingTimeTextProvider(), eReuse.PerApp);

            container.Register<ISeHomeTextProvider, SeHomeTextProvider>(e => new SeHomeTextProvider(), eReuse.PerApp);

            container.Register<IMedAdvSettingsTextProvider, MedAdvSettingsTextProvider>(e => new MedAdvSettingsTextProvider(), eReuse.PerApp);

            container.Register<ISeAdvSettingsTextProvider, SeAdvSettingsTextProvider>(e => new SeAdvSettingsTextProvider(), eReuse.PerApp);
            container.Register<IMedHomeTextProvider, MedHomeTextProvider>(e => new MedHomeTextProvider(), eReuse.PerApp);

            container.Register<ISlpHomeTextProvider, SlpHomeTextProvider>(e => new SlpHomeTextProvider(), eReuse.PerApp);

            container.Register<ISlpAdvSettingsTextProvider, SlpAdvSettingsTextProvider>(e => new SlpAdvSettingsTextProvider(), eReuse.PerApp);

            // The currency text providers receive the Application's Context at resolve time.
            container.Register<ICurrencySettingsTextProvider, CurrencySettingsTextProvider>(e => new CurrencySettingsTextProvider(Context), eReuse.PerApp);
            container.Register<ICurrencyTextProvider, CurrencyTextProvider>(e => new CurrencyTextProvider(Context), eReuse.PerApp);

            container.Register<ITextProvider, TextProvider>(e => new TextProvider(), eReuse.PerApp);

            // JsonSerializer here is the using alias for
            // QuanoLin.Mobile.Infrastructure.JsonSerializer. Each of the three ISerializer
            // interfaces gets its own instance.
            container.Register<global::UtilsLite.Droid.FragmentHelper.ISerializer, JsonSerializer>(e => new JsonSerializer(), eReuse.PerApp);
            container.Register<global::UtilsLite.Droid.RestorableState.ISerializer, JsonSerializer>(e => new JsonSerializer(), eReuse.PerApp);
            container.Register<global::UtilsLite.Droid.JsonParcelable.ISerializer, JsonSerializer>(e => new JsonSerializer(), eReuse.PerApp);

            container.RegisterSelf(e => CountryCache.Instance, eReuse.PerApp);

            container.Register<IAndroidPieHeuristics, AndroidPieHeuristics>(_ => new AndroidPieHeuristics(), eReuse.PerApp);

            container.Register<IAsyncOperationRunner, AsyncOperationRunner>(_ => new AsyncOperationRunner(), eReuse.PerInstance);

            container.RegisterSelf(_ => new GooglePlayServicesHelper(), eReuse.PerApp);

            // Chooses between fake and real implementations of the Wi-Fi manager, Wi-Fi config
            // manager and gateway registration adapter. Both branches register the same three
            // interfaces.
            if (_UseFakeWiFiConfig())
            {
                container.Register<IWiFiManager, FakeWiFiManager>(_ => new FakeWiFiManager(m_wiFiConfigSettings.RemoteGwThermoAccessPointSsid), eReuse.PerApp);
                container.Register<IWiFiConfigManager, FakeWiFiConfigManager>(_ => new FakeWiFiConfigManager(), eReuse.PerApp);

                container.Register<IGwRegistrationProxyAdapter, MockGwRegistrationProxyAdapter>(_ => new MockGwRegistrationProxyAdapter(), eReuse.PerApp);
            }
            else
            {
                container.Register<IWiFiManager, WiFiManager>(_ => new WiFiManager(), eReuse.PerApp);
                container.Register<IWiFiConfigManager, WiFiConfigManager>(_ => new WiFiConfigManager(), eReuse.PerApp);
                container.Register<IGwRegistrationProxyAdapter, GwRegistrationProxyAdapter>(_ => new GwRegistrationProxyAdapter(), eReuse.PerApp);
            }

            container.Register<ICrackDetector, CrackDetector>(_ => new CrackDetector(), eReuse.PerApp);
            container.Register<IAppInfo, AppInfo>(_ => new AppInfo(), eReuse.PerApp);

            container.RegisterSelf(_ => new GeolocationManager(), eReuse.PerApp);

            container.Register<ITextEncodingProvider, TextEncodingProvider>(_ => new TextEncodingProvider(), eReuse.PerApp);

            // The implementation that the m_x509CertificateValidator field reads for TLS
            // callbacks.
            container.Register<IX509CertificateValidator, X509CertificateValidatorDroid>(_ => new X509CertificateValidatorDroid(), eReuse.PerApp);

            container.Register<IStyleSheet, SyvonoStyleSheet>(e => new SyvonoStyleSheet(), eReuse.PerApp);

            container.RegisterSelf(_ => new BoilerManagerDemo(), eReuse.PerApp);
            container.RegisterSelf(_ => new SeBoilerManagerDemo(), eReuse.PerApp);
            container.RegisterSelf(_ => new MedBoilerManagerDemo(), eReuse.PerApp);

            container.RegisterSelf(_ => new WaterTemperatureProbeDemo(), eReuse.PerApp);
            container.Register<IWorkerPool, WorkerPool>(_ => WorkerPool.Default, eReuse.PerApp);
            container.Register<IPredictor, Predictor>(_ => new Predictor(), eReuse.PerApp);
            container.Register<ISePredictor, SePredictor>(_ => new SePredictor(), eReuse.PerApp);
            container.Register<IMedPredictor, MedPredictor>(_ => new MedPredictor(), eReuse.PerApp);
            container.Register<ISlpPredictor, SlpPredictor>(_ => new SlpPredictor(), eReuse.PerApp);
            container.Register<IWheCalculatorFactory, WheCalculatorFactory>(_ => new WheCalculatorFactory(), eReuse.PerApp);

            container.Register<ISqlObjMapper, SqlObjMapper>(_ => new SqlObjMapper(), eReuse.PerApp);
            container.Register<ICoreObjMapper, CoreObjMapper>(_ => new CoreObjMapper(), eReuse.PerApp);
            // Built from the resolved ICoreObjMapper, so that mapper must stay registered.
            container.Register<IDemoObjMapper, DemoObjMapper>(ctx => new DemoObjMapper(ctx.Resolve<ICoreObjMapper>()), eReuse.PerApp);

            // Resolved once in OnCreate and run right after the resolver is published.
            container.Register<IAppBootstrapper, AppBootstrapper>(_ => new AppBootstrapper(), eReuse.PerApp);

            container.RegisterSelf(_ => new CurrencySettingViewModel(), eReuse.PerInstance);
            container.Register<IHomeViewModel, HomeViewModel>(_ => new HomeViewModel(), eReuse.PerInstance);

            container.RegisterSelf(_ => new SeHomeViewModel(), eReuse.PerInstance);
            container.RegisterSelf(_ => new SeAdvSettingsViewModel(), eReuse.PerInstance);
            container.RegisterSelf(_ => new MedHomeViewModel(), eReuse.PerInstance);
            container.RegisterSelf(_ => new MedAdvSettingsViewModel(), eReuse.PerInstance);

            container.RegisterSelf(_ => new SlpHomeViewModel(), eReuse.PerInstance);
            container.RegisterSelf(_ => new SlpAdvSettingsViewModel(), eReuse.PerInstance);

            return container;
        }

        /// <summary>
        /// Reads the metrics from Application.Context, copies seven of their values into an
        /// anonymous object and logs its Dump at info level once during startup.
        /// </summary>
        private static void _LogDisplayMetrics()
        {
            {
                var dm = Application.Context.Resources.DisplayMetrics;

                var obj = new
                {
                    dm.Density,
                    dm.DensityDpi,
                    dm.HeightPixels,
                    dm.ScaledDensity,
                    dm.WidthPixels,
                    dm.Xdpi,
                    dm.Ydpi
                };

                ms_logger.WriteInfo("DisplayMetrics" + obj.Dump());
            }
        }

        /// <summary>
        /// Posts a notification only when the app is in the background and the finished operation
        /// failed; in every other case it returns at once. The notification uses the fixed id
        /// int.MinValue and opens LauncherActivity when tapped.
        /// </summary>
        private void _Handle_AsyncOperationQueue_OperationCompleted(object sender, EventArgs<AsyncOperationBase> e)
        {
            if (m_appForegroundStateManager.IsForegroundApp || e.Value.Result.Success)
            {
                return;
            }

            var landingActivityIntent = new Intent(this, typeof(LauncherActivity));

            NotificationHelper.Notify(int.MinValue, Resources.GetString(Resource.String.App_AnUnexpectedErrorOccurred), null,
                Resource.Drawable.app_logo, Resource.Color.syvono_electric_blue, landingActivityIntent);
        }

        /// <summary>
        /// The sender must be the IAsyncOperationQueue, because it is cast to read
        /// AnyPendingOperations. The service is started while operations are pending and stopped
        /// once none remain.
        /// </summary>
        private void _Handle_AsyncOperationQueue_PendingOperationsChanged(object sender, System.EventArgs e)
        {
            if (((IAsyncOperationQueue)sender).AnyPendingOperations())
            {
                StartService(new Intent(this, typeof(AsyncOperationQueueService)));
            }
            else
            {
                StopService(new Intent(this, typeof(AsyncOperationQueueService)));
            }
        }

        /// <summary>
        /// Writes a flag file, then passes the exception to ExceptionManager. ExceptionObject is
        /// cast to Exception, so a non-Exception object would throw here.
        /// </summary>
        private void _Handle_CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;

            // Produces text of the form "<AppId> <version> <UTC time>
            // (android|<sdk>|<manufacturer>|<model>)"; for SDK 28 the suffix starts
            // "(android|28|".
            var rawText = $"{AppId} {version} {DateTime.UtcNow.ToGeneralLongTimeString()}" + " (android|{0}|{1}|{2})".FormatMe(m_sdkVersion, m_manufacturer, m_model);

            // WriteAllText replaces the file, so only the most recent unhandled exception is
            // recorded in the flag.
            File.WriteAllText(m_appPaths.UnhandledExceptionsFlagFilePath, contents: rawText);

            ExceptionManager.NotifyUnhandledException((Exception)e.ExceptionObject);
        }

        /// <summary>
        /// Every server certificate check in the process comes through here once OnCreate has added
        /// the handler. The decision comes from the lazily resolved validator.
        /// </summary>
        private bool _OnServerCertificateValidation(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, 
                System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslpolicyerrors)
        {
            return m_x509CertificateValidator.@_.Validate(certificate, chain, sslpolicyerrors);
        }

        /// <summary>
        /// Subscribed to Check.CheckFailed in OnCreate; the empty body means failed checks trigger
        /// no action from this class.
        /// </summary>
        private void _Handle_Check_CheckFailed(object sender, EventArgs<Exception> e)
        {
        }
    }
}
