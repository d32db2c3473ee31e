/*
 * Drives demo sign-in and demo operations through the login workflow and the operation queue. Each
 * cloud interface is a StandIn, wrapped first by its demo proxy and then by the token-renewal
 * proxy. Tests check the results and require that no StandIn saw a call, except for a user who is
 * not a demo user. The constructor resets the container, fixes the shared clock, registers
 * proxies, services, demo objects, predictors and the queue, then starts the single queue kept
 * across tests and clears every recorded call. Tests log in first, then call CompleteLogin on a
 * gateway, then enqueue operations built from a snapshot of the app state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Demo;
using QuanoLin.Mobile.Demo.Infrastructure;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using SQLite;
using UtilsLite;
using UtilsLite.Serialization;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>
    /// Part 006: demo mode, through the login workflow and the operations, with the demo proxies wrapping the
    /// proxies of the cloud as MyApplication wires them (the cloud itself is a stand-in that records its calls).
    /// </summary>
    public class DemoModeTests : IDisposable
    {
        #region Services, registered as MyApplication does (TestContainer and below)

        /// <summary>
        /// Resolved once for the class; DemoMode and AuthToken are read from it after each login.
        /// </summary>
        private static readonly AppState ms_appState = TestContainer.Resolve<AppState>();
        /// <summary>
        /// These answers matter only when a call passes through the demo proxies. The one cloud
        /// plant, GW-CLOUD, is what the non-demo test expects to find.
        /// </summary>
        private static readonly StandIn ms_accountCloud = StandIn.Of<IAccountProxy>(("Login", a => _Ok(new LoginResultDTO_V2 { AuthToken = "cloud-token", Account = new AccountDTO() })));
        private static readonly StandIn ms_mobileAppCloud = StandIn.Of<IMobileAppProxy>(("CheckVersion", a => _Ok(true)));
        private static readonly StandIn ms_plantCloud = StandIn.Of<IPlantProxy>(
            ("AllMy", a => _Ok(new List<VelisPlantDTO> { new VelisPlantDTO { GatewayId = "GW-CLOUD", GatewaySerial = "S-CLOUD", WheType = eWheTypeDTO.Velis, ConsumptionsSettings = new ConsumptionsSettingsDTO { Currency = eCurrencyDTO.Euro } } })),
            ("GatewayInfo", a => _Ok(new GatewayInfoDTO { IsOnline = true })));
        private static readonly StandIn ms_plantDataCloud = StandIn.Of<IPlantDataProxy>(("GetData", a => _Ok(new PlantDataDTO { GatewayId = "GW-CLOUD", Mode = 1 })));
        private static readonly StandIn ms_busErrorCloud = StandIn.Of<IBusErrorProxy>(("All", a => _Ok(new List<BusErrorDTO>())));
        /// <summary>
        /// These three have no answers; the tests expect demo logins never to reach them.
        /// </summary>
        private static readonly StandIn ms_seDataCloud = StandIn.Of<ISePlantDataProxy>();
        private static readonly StandIn ms_medDataCloud = StandIn.Of<IMedPlantDataProxy>();
        private static readonly StandIn ms_timeProgCloud = StandIn.Of<ITimeProgProxy>();
        /// <summary>
        /// One array, so the constructor can clear every call list and _CloudCalled can check them
        /// all at once.
        /// </summary>
        private static readonly StandIn[] ms_clouds = { ms_accountCloud, ms_mobileAppCloud, ms_plantCloud, ms_plantDataCloud, ms_busErrorCloud, ms_seDataCloud, ms_medDataCloud, ms_timeProgCloud };
        /// <summary>
        /// Static and created by the first test only, so later tests reuse the same queue object.
        /// </summary>
        private static AsyncOperationQueue ms_queue;

        public DemoModeTests()
        {
            // each test starts on an empty database and a signed-out app state, at noon of a fixed day
            TestContainer.Reset();
            // Every time read through the shared clock now returns this value until Dispose clears
            // it.
            TestContainer.Clock.Fixed = new DateTime(2026, 12, 10, 12, 0, 0, DateTimeKind.Utc);

            // registered for each test, so they are the last ones (and the demo boilers new): the cloud behind the demo
            // proxies, the services and the demo
            var container = TestContainer.Container;
            // Each interface resolves to a renewal proxy around a demo proxy around the StandIn. A
            // demo user's calls are answered inside, as the empty call lists require, while other
            // users' calls reach the StandIn.
            container.Register<IAccountProxy, AccountProxyWithAuthTokenRenewal>(_ => new AccountProxyWithAuthTokenRenewal(new AccountProxyDemo(ms_accountCloud.As<IAccountProxy>())), eReuse.PerApp);
            container.Register<IMobileAppProxy, MobileAppProxyWithAuthTokenRenewal>(_ => new MobileAppProxyWithAuthTokenRenewal(new MobileAppProxyDemo(ms_mobileAppCloud.As<IMobileAppProxy>())), eReuse.PerApp);
            container.Register<IPlantProxy, PlantProxyWithAuthTokenRenewal>(_ => new PlantProxyWithAuthTokenRenewal(new PlantProxyDemo(ms_plantCloud.As<IPlantProxy>())), eReuse.PerApp);
            container.Register<IPlantDataProxy, PlantDataProxyWithAuthTokenRenewal>(_ => new PlantDataProxyWithAuthTokenRenewal(new PlantDataProxyDemo(ms_plantDataCloud.As<IPlantDataProxy>())), eReuse.PerApp);
            container.Register<IBusErrorProxy, BusErrorProxyWithAuthTokenRenewal>(_ => new BusErrorProxyWithAuthTokenRenewal(new BusErrorProxyDemo(ms_busErrorCloud.As<IBusErrorProxy>())), eReuse.PerApp);
            container.Register<ISePlantDataProxy, SePlantDataProxyWithAuthTokenRenewal>(_ => new SePlantDataProxyWithAuthTokenRenewal(new SePlantDataProxyDemo(ms_seDataCloud.As<ISePlantDataProxy>())), eReuse.PerApp);
            container.Register<IMedPlantDataProxy, MedPlantDataProxyWithAuthTokenRenewal>(_ => new MedPlantDataProxyWithAuthTokenRenewal(new MedPlantDataProxyDemo(ms_medDataCloud.As<IMedPlantDataProxy>())), eReuse.PerApp);
            container.Register<ITimeProgProxy, TimeProgProxyWithAuthTokenRenewal>(_ => new TimeProgProxyWithAuthTokenRenewal(new TimeProgProxyDemo(ms_timeProgCloud.As<ITimeProgProxy>())), eReuse.PerApp);

            container.Register<IAuthService, AuthService>(_ => new AuthService(), eReuse.PerApp);
            container.Register<IPlantService, PlantService>(_ => new PlantService(), eReuse.PerApp);
            container.Register<ILoginWorkflow, LoginWorkflow>(_ => new LoginWorkflow(), eReuse.PerApp);
            container.Register<IWheCalculatorFactory, WheCalculatorFactory>(_ => new WheCalculatorFactory(), eReuse.PerApp);
            container.Register<ITimeProgService, TimeProgService>(_ => new TimeProgService(), eReuse.PerApp);
            container.Register<IDemoObjMapper, DemoObjMapper>(ctx => new DemoObjMapper(ctx.Resolve<ICoreObjMapper>()), eReuse.PerApp);
            container.Register<IDemoEnvironment, DemoEnvironment>(_ => new DemoEnvironment(), eReuse.PerApp);
            container.Register<IDemoBootstrapper, DemoBootstrapper>(_ => new DemoBootstrapper(), eReuse.PerApp);
            container.RegisterSelf(_ => new BoilerManagerDemo(), eReuse.PerApp);
            container.RegisterSelf(_ => new SeBoilerManagerDemo(), eReuse.PerApp);
            container.RegisterSelf(_ => new MedBoilerManagerDemo(), eReuse.PerApp);
            container.RegisterSelf(_ => new WaterTemperatureProbeDemo(), eReuse.PerApp);

            // The lambda reads ms_queue only when resolved, so registering it before the field is
            // assigned below still hands out the one queue on every resolve.
            container.Register<IAsyncOperationQueue, AsyncOperationQueue>(_ => ms_queue, eReuse.PerInstance);
            container.Register<IAsyncOperationRunner, AsyncOperationRunner>(_ => new AsyncOperationRunner(), eReuse.PerInstance);
            container.Register<IPredictor, Predictor>(_ => new Predictor(), eReuse.PerApp);
            container.Register<ISePredictor, SePredictor>(_ => new SePredictor(), eReuse.PerApp);
            container.Register<IMedPredictor, MedPredictor>(_ => new MedPredictor(), eReuse.PerApp);
            container.Register<ISlpPredictor, SlpPredictor>(_ => new SlpPredictor(), eReuse.PerApp);

            ms_queue = ms_queue ?? new AsyncOperationQueue();
            ms_queue.Start();
            // Calls are cleared after registration, so each test's check of the clouds sees only
            // its own calls.
            foreach (var cloud in ms_clouds)
                cloud.Calls.Clear();
        }

        public void Dispose()
        {
            // the clock is shared by the whole test run: back to the real time
            TestContainer.Clock.Fixed = null;
        }

        private static T Resolve<T>() => TestContainer.Resolve<T>();

        /// <summary>
        /// Resolved on each access, so it always reflects the current test's DemoEnvironment.
        /// </summary>
        private static IDemoEnvironment Demo => Resolve<IDemoEnvironment>();

        /// <summary>
        /// Every login uses the same password, version and app name, so only the user name decides
        /// between demo and cloud.
        /// </summary>
        private static Task<LoginWorkflowResult> _Login(string usr) =>
            Resolve<ILoginWorkflow>().Login(usr, "pwd", new Version(1, 0), "QuanoLinTests", CancellationToken.None);

        private static bool _CloudCalled() => ms_clouds.Any(x => x.Calls.Any());

        private static Task<ProxyResult<T>> _Ok<T>(T result) => Task.FromResult(new ProxyResult<T>(true, 200, result));

        #endregion

        /// <summary>
        /// A bare demo name and a mixed-case address at the demo domain both give seven plants and
        /// MultiPlant. The third row's user enters demo mode with no plants.
        /// </summary>
        [Theory]
        [InlineData("demo", eLoginWorkflowResult.MultiPlant, 7)]
        [InlineData("Giulia@Demo.com", eLoginWorkflowResult.MultiPlant, 7)]
        [InlineData("reg@demo.com", eLoginWorkflowResult.NoPlants, 0)]
        public async Task A_demo_sign_in_gives_the_demo_plants_without_the_cloud(string usr, eLoginWorkflowResult expected, int plants)
        {
            var result = await _Login(usr);

            Assert.Equal(expected, result.Result);
            Assert.True(ms_appState.DemoMode);
            Assert.Equal(plants, Resolve<IDatabase>().Plants.All().Count);
            if (plants > 0)
            {
                // Ordered by gateway id, so the seven types compare in a fixed sequence.
                var wheTypes = Resolve<IDatabase>().Plants.All().OrderBy(x => x.GatewayId).Select(x => x.WheType);
                Assert.Equal(new[] { eWheType.Velis, eWheType.Velis, eWheType.PowerRussis, eWheType.Med, eWheType.Andris, eWheType.SplitLongPipe, eWheType.SuperEfficient }, wheTypes);
            }
            Assert.False(_CloudCalled());
        }

        [Fact]
        public async Task Turning_a_demo_Velis_on_and_changing_its_mode_changes_what_its_data_reports()
        {
            await _Login("demo");
            // CompleteLogin on this gateway must succeed before the operations run on snapshots of
            // the app state.
            var gatewayId = Demo.GatewayId2;
            Assert.Equal(eLoginWorkflowResult.Success, (await Resolve<ILoginWorkflow>().CompleteLogin(gatewayId, CancellationToken.None)).Result);
            var proxy = Resolve<IPlantDataProxy>();
            var before = (await proxy.GetData(ms_appState.AuthToken, gatewayId, CancellationToken.None)).Result;

            // Each operation gets a snapshot taken at its creation and is awaited through its Task
            // before the next is enqueued, so manual mode is set on a boiler that is already on.
            var turnOn = new TurnOnAsyncOperation(new object[] { ms_appState.TakeSnapshot() });
            Resolve<IAsyncOperationQueue>().Enqueue(turnOn);
            await turnOn.Task;
            var setManualMode = new SetManualModeAsyncOperation(new object[] { ms_appState.TakeSnapshot() });
            Resolve<IAsyncOperationQueue>().Enqueue(setManualMode);
            await setManualMode.Task;
            var after = (await proxy.GetData(ms_appState.AuthToken, gatewayId, CancellationToken.None)).Result;

            // Before the operations the boiler is off in Night mode; afterwards it is on in Manual
            // mode, all served by the demo proxy.
            Assert.Equal((false, (int)eVelisPlantMode.Night), (before.On, before.Mode));
            Assert.True(turnOn.Result.Success && setManualMode.Result.Success);
            Assert.Equal((true, (int)eVelisPlantMode.Manual), (after.On, after.Mode));
            Assert.False(_CloudCalled());
            // Cancels anything left in the shared queue so it cannot run during the next test.
            Resolve<IAsyncOperationQueue>().CancelPendingOperations();
        }

        [Theory]
        [InlineData("Velis")]
        [InlineData("Power Russis")]
        [InlineData("Med")]
        [InlineData("Andris2 Top Wi-Fi")]
        [InlineData("Super Efficient")]
        public async Task A_demo_plants_week_programme_reloads_with_the_home_data_of_its_own_kind(string name)
        {
            await _Login("demo");
            // Picks the demo plant by its display name; Single fails if that name is missing or
            // repeated.
            var gatewayId = Resolve<IDatabase>().Plants.All().Single(x => x.Name == name).GatewayId;
            Assert.Equal(eLoginWorkflowResult.Success, (await Resolve<ILoginWorkflow>().CompleteLogin(gatewayId, CancellationToken.None)).Result);

            // ReloadTimeProgAsyncOperation: GetData for a Velis, GetSeData for a Se, GetMedData for a Med, Andris or Power Russis
            var reload = new ReloadTimeProgAsyncOperation(ms_appState.TakeSnapshot(), CacheExpirationPolicy.AlwaysExpired);
            Resolve<IAsyncOperationQueue>().Enqueue(reload);
            await reload.Task;

            Assert.True(reload.Result.Success);
            Assert.False(_CloudCalled());
        }

        [Theory]
        [InlineData("err@demo.com", 1)]
        [InlineData("demo", 0)]
        public async Task The_error_user_gets_the_overheat_error_of_the_demo(string usr, int errors)
        {
            await _Login(usr);

            // The always-expired policy makes the service ask the proxy. Only the error user gets
            // one error, with fault code 101; for the plain demo user the list is empty and
            // Assert.All passes without checking anything.
            var result = await Resolve<IPlantService>().GetBusErrors(ms_appState.AuthToken, Demo.GatewayId, CultureInfo.InvariantCulture, CacheExpirationPolicy.AlwaysExpired, CancellationToken.None);

            Assert.True(result.Success);
            Assert.Equal(errors, result.Result.Count);
            Assert.All(result.Result, x => Assert.Equal("101", x.FaultCode));
        }

        [Fact]
        public async Task A_user_who_is_not_a_demo_user_is_passed_through_to_the_cloud()
        {
            var result = await _Login("anna@example.com");

            Assert.Equal(eLoginWorkflowResult.Success, result.Result);
            Assert.False(ms_appState.DemoMode);
            Assert.Equal("GW-CLOUD", Resolve<IDatabase>().Plants.All().Single().GatewayId);
            // SelectMany joins the call lists in the array's order, so the expected sequence
            // groups calls by StandIn rather than by call time: the plant StandIn's AllMy and
            // GatewayInfo sit together even if other calls came between them.
            Assert.Equal(new[] { "CheckVersion", "Login", "AllMy", "GatewayInfo", "GetData", "All" }, new[] { ms_mobileAppCloud, ms_accountCloud, ms_plantCloud, ms_plantDataCloud, ms_busErrorCloud }.SelectMany(x => x.Calls));
        }
    }
}
