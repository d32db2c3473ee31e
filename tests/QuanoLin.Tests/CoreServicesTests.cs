/*
 * Runs app options, sign-in, the login workflow and the calculator on the SQLite database from
 * TestContainer, with each cloud proxy interface answered by a StandIn built per test. The
 * constructor resets the container's database and app state, builds the StandIn objects with
 * default successful answers, then registers them and the services again for every test. A test
 * may replace an entry in a StandIn's Answers before acting, and counts the method names in its
 * Calls to see what reached the cloud. Assertions then read the database and the app state the
 * services wrote.
 */
using System;
using System.Collections.Generic;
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
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using SQLite;
using UtilsLite;
using UtilsLite.Patterns;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>Part 005, first half: app options, sign-in, the login workflow and the Whe calculator, on a real SQLite database.</summary>
    public class CoreServicesTests
    {
        #region Services, registered as MyApplication does (TestContainer)

        /// <summary>
        /// These fields are resolved in the initializers, before the constructor's Reset runs; the
        /// assertions on them assume Reset clears these same instances rather than swapping in new
        /// ones.
        /// </summary>
        private readonly IDatabase m_db = TestContainer.Resolve<IDatabase>();
        private readonly AppState  m_appState = TestContainer.Resolve<AppState>();
        private readonly StandIn   m_accountProxy, m_mobileAppProxy, m_plantProxy, m_plantDataProxy;

        public CoreServicesTests()
        {
            // each test starts on an empty database and a signed-out app state
            TestContainer.Reset();
            m_accountProxy = StandIn.Of<IAccountProxy>(("Login", a => _Ok(new LoginResultDTO_V2 { AuthToken = "new-token", Account = new AccountDTO { FirstName = "Anna" } })));
            m_mobileAppProxy = StandIn.Of<IMobileAppProxy>(("CheckVersion", a => _Ok(true)));
            m_plantProxy = StandIn.Of<IPlantProxy>(("AllMy", a => _Ok(new List<VelisPlantDTO>())), ("GatewayInfo", a => _Ok(new GatewayInfoDTO { IsOnline = true })));
            // GetData copies its second argument, the gateway id, into the DTO, so each plant
            // loaded gets data with its own id.
            m_plantDataProxy = StandIn.Of<IPlantDataProxy>(("GetData", a => _Ok(new PlantDataDTO { GatewayId = (string)a[1], Mode = 1, MaxRequestableShowers = 4 })));

            // registered for each test, after whatever other test classes registered: the services of these tests, the cloud
            // (stand-ins in place of the proxies, without the demo proxies around them) and the demo environment (006)
            var container = TestContainer.Container;
            // The services are registered PerInstance and the proxies PerApp; the proxy lambdas
            // return this test instance's StandIn objects.
            container.Register<IAuthService, AuthService>(_ => new AuthService(), eReuse.PerInstance);
            container.Register<IPlantService, PlantService>(_ => new PlantService(), eReuse.PerInstance);
            container.Register<IWheCalculatorFactory, WheCalculatorFactory>(_ => new WheCalculatorFactory(), eReuse.PerInstance);
            container.Register<IAccountProxy, IAccountProxy>(_ => m_accountProxy.As<IAccountProxy>(), eReuse.PerApp);
            container.Register<IMobileAppProxy, IMobileAppProxy>(_ => m_mobileAppProxy.As<IMobileAppProxy>(), eReuse.PerApp);
            container.Register<IPlantProxy, IPlantProxy>(_ => m_plantProxy.As<IPlantProxy>(), eReuse.PerApp);
            container.Register<IPlantDataProxy, IPlantDataProxy>(_ => m_plantDataProxy.As<IPlantDataProxy>(), eReuse.PerApp);
            // The bus error proxy answers an empty list and the demo environment reports no demo
            // user, so the workflow takes the plain cloud path.
            container.Register<IBusErrorProxy, IBusErrorProxy>(_ => StandIn.Of<IBusErrorProxy>(("All", a => _Ok(new List<BusErrorDTO>()))).As<IBusErrorProxy>(), eReuse.PerApp);
            container.Register<IDemoEnvironment, IDemoEnvironment>(_ => StandIn.Of<IDemoEnvironment>(("IsDemoUser", a => false)).As<IDemoEnvironment>(), eReuse.PerApp);
        }

        /// <summary>
        /// Wraps a value as an already completed successful proxy result with status 200.
        /// </summary>
        private static Task<ProxyResult<T>> _Ok<T>(T result) => Task.FromResult(new ProxyResult<T>(true, 200, result));

        #endregion

        /// <summary>
        /// Each row gives the raw user name, the name left after stripping, and the two expected
        /// flags. A doubled @ turns on only the test backend, the extra segment in the third row
        /// turns on both flags, and Impersonate stays off in every row.
        /// </summary>
        [Theory]
        [InlineData("anna@example.com", "anna@example.com", false, false)]
        [InlineData("anna@@example.com", "anna@example.com", true, false)]
        [InlineData("anna@1025@example.com", "anna@example.com", true, true)]
        public void AppOptions_AreReadFromTheUserName_AndStrippedFromIt(string user, string stripped, bool testBackend, bool experimental)
        {
            var options = AppOptions.FromUser(user);

            Assert.Equal(testBackend, options.UseTestBackend);
            Assert.Equal(experimental, options.Experimental);
            Assert.False(options.Impersonate);
            Assert.Equal(stripped, AppOptions.StripOptionsFromUser(user));
        }

        [Theory]
        [InlineData(34, "old-token", 0)]
        [InlineData(36, "new-token", 1)]
        public async Task SignIn_ReusesARememberedTokenYoungerThan35Hours_AndSignsInAgainWhenOlder(int tokenAgeHours, string expectedToken, int cloudLogins)
        {
            // The age is measured back from the injected clock, so the stored date follows
            // whatever time that clock gives.
            var obtainedOn = new Injectable<IClock>()._.UtcNow.AddHours(-tokenAgeHours);
            m_db.Logins.AddOrUpdate(new Login { UserName = "anna@example.com", Password = "secret", AuthToken = "old-token", AuthTokenObtainedOn = obtainedOn });

            // Traced: at 34 hours the remembered old-token is returned and Login is never called;
            // at 36 the cloud login runs once, and its new-token is returned and written over the
            // stored one.
            var result = await new AuthService().SignIn("anna@example.com", "secret", CancellationToken.None);

            Assert.True(result.Success);
            Assert.Equal(expectedToken, (string)result.Result);
            // The very token object returned is also the one placed into the app state.
            Assert.Same(result.Result, m_appState.AuthToken);
            Assert.Equal(cloudLogins, m_accountProxy.Calls.Count(x => x == "Login"));
            Assert.Equal(expectedToken, m_db.Logins.TryGet("anna@example.com").AuthToken);
        }

        [Theory]
        [InlineData(0, eLoginWorkflowResult.NoPlants)]
        [InlineData(1, eLoginWorkflowResult.Success)]
        [InlineData(2, eLoginWorkflowResult.MultiPlant)]
        public async Task Login_TellsWhereTheUserGoes_ByTheNumberOfPlants(int plants, eLoginWorkflowResult expected)
        {
            // Builds plants GW1 to GWn with the fields the workflow maps; for zero plants the list
            // is empty.
            var dtos = Enumerable.Range(1, plants).Select(i => new VelisPlantDTO
            {
                GatewayId = "GW" + i, GatewaySerial = "S" + i, WheType = eWheTypeDTO.Velis, ConsumptionsSettings = new ConsumptionsSettingsDTO { Currency = eCurrencyDTO.Euro }
            }).ToList();
            // Replaces only this test's AllMy answer; the next constructor builds a fresh StandIn.
            m_plantProxy.Answers["AllMy"] = a => _Ok(dtos);

            var result = await new LoginWorkflow().Login("anna@example.com", "secret", new Version(1, 0), "QuanoLinTests", CancellationToken.None);

            Assert.Equal(expected, result.Result);
            Assert.Equal(plants, m_db.Plants.All().Count());
            // With one plant the workflow makes it current and loads its data. With zero or two
            // plants no gateway is chosen, which leaves an empty string in the app state and null
            // in the result.
            Assert.Equal(plants == 1 ? "GW1" : string.Empty, m_appState.CurrentGatewayId);
            Assert.Equal(plants == 1 ? "GW1" : null, result.GatewayId);
            // the home page of the one plant reads its data from the database
            Assert.Equal(plants == 1, m_db.PlantData.TryGet("GW1") != null);
        }

        [Fact]
        public async Task CompleteLogin_GivesAServerError_WhenThePlantsDataCannotBeLoaded()
        {
            m_plantProxy.Answers["AllMy"] = a => _Ok(new List<VelisPlantDTO> { new VelisPlantDTO { GatewayId = "GW1", GatewaySerial = "S1", WheType = eWheTypeDTO.Velis, ConsumptionsSettings = new ConsumptionsSettingsDTO { Currency = eCurrencyDTO.Euro } } });
            // The plant list succeeds but its data call returns 500, so the workflow still picks
            // GW1 yet stores no plant data and reports ServerError.
            m_plantDataProxy.Answers["GetData"] = a => Task.FromResult(new ProxyResult<PlantDataDTO>(false, 500, null));

            var result = await new LoginWorkflow().Login("anna@example.com", "secret", new Version(1, 0), "QuanoLinTests", CancellationToken.None);

            Assert.Equal(eLoginWorkflowResult.ServerError, result.Result);
            Assert.Equal("GW1", result.GatewayId);
            Assert.Null(m_db.PlantData.TryGet("GW1"));
        }

        [Fact]
        public async Task Login_FailsAuthentication_WhenTheCloudRefusesTheCredentials()
        {
            // A 401 from Login stops the workflow before the plant list is asked for, leaving the
            // app state unauthenticated.
            m_accountProxy.Answers["Login"] = a => Task.FromResult(new ProxyResult<LoginResultDTO_V2>(false, 401, null));

            var result = await new LoginWorkflow().Login("anna@example.com", "wrong", new Version(1, 0), "QuanoLinTests", CancellationToken.None);

            Assert.Equal(eLoginWorkflowResult.AuthFailed, result.Result);
            Assert.False(m_appState.AuthToken.Authenticated);
            Assert.DoesNotContain("AllMy", m_plantProxy.Calls);
        }

        [Fact]
        public void WheCalculator_ReadsShowersAndHeatingTimes_FromThePlantsTemperatureSteps()
        {
            // Plant GW1 gets a heat rate setting of 20 and three temperature steps: 40 for one
            // shower, 50 for two and 60 for three.
            m_db.Plants.AddOrUpdate(new Plant { GatewayId = "GW1", GatewaySerial = "S1", WheType = eWheType.SuperEfficient });
            m_db.PlantSettings.AddOrUpdate(new PlantSetting { GatewayId = "GW1", SettingId = ePlantSettingId.LdShpHeatRateHeat, Value = 20m });
            foreach (var (temperature, showers) in new[] { (40m, 1m), (50m, 2m), (60m, 3m) })
                m_db.FuncStepItems.AddOrUpdate(new FuncStepItem { GatewayId = "GW1", Type = eFuncStepType.TemperatureVsShowers, X = temperature, Y = showers });

            var calculator = new WheCalculatorFactory().Create("GW1");

            // Worked values: 30 lies below the first step and still gives 1. At 49.9 the 50 step
            // is not reached, so it stays 1. 50 gives 2, and 65 lies past the last step, giving 3.
            // Two showers map back to 50, a 40 to 50 rise takes 30 minutes, and going down takes
            // no time.
            Assert.Equal(1, calculator.ShowersFromTemperature(30m));
            Assert.Equal(1, calculator.ShowersFromTemperature(49.9m));
            Assert.Equal(2, calculator.ShowersFromTemperature(50m));
            Assert.Equal(3, calculator.ShowersFromTemperature(65m));
            Assert.Equal(50m, calculator.TemperatureFromShowers(2));
            Assert.Equal(TimeSpan.FromMinutes(30), calculator.TimeRequiredToHeatWater(40m, 50m));
            Assert.Equal(TimeSpan.Zero, calculator.TimeRequiredToHeatWater(50m, 40m));
        }
    }
}
