using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using BrineNex.Common.Communications.Models.Velis;
using JsonGen;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.CloudMessages;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Cryptography;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using SQLite;
using UtilsLite;
using UtilsLite.Collections;
using UtilsLite.Patterns;
using UtilsLite.Serialization;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>Part 005, first half: app options, sign-in, the login workflow and the Whe calculator, on a real SQLite database.</summary>
    public class CoreServicesTests : IDisposable
    {
        #region Services, registered as MyApplication does

        private static string      ms_dbFilePath;
        private static SqlDatabase ms_db;
        private static AppState    ms_appState;
        private static Cloud       ms_accountProxy, ms_mobileAppProxy, ms_plantProxy;

        static CoreServicesTests()
        {
            EnumMapper.MapFactory.TryInitialize(new NotThreadSafeMapFactory(23));
            EnumHelper.MapFactory.TryInitialize(new ConcurrentMapFactory(4, 79));
            JsonParserRegistry.MapFactory.TryInitialize(new ConcurrentMapFactory(4, 29));
            JsonSerializerRegistry.MapFactory.TryInitialize(new ConcurrentMapFactory(4, 29));
            ArrayParserFactory.MapFactory.TryInitialize(new ConcurrentMapFactory(4, 29));
            DictionaryParserFactory.MapFactory.TryInitialize(new ConcurrentMapFactory(4, 29));

            var container = TestContainer.Container;
            // the database and the state are new for each test
            container.Register<IDatabase, SqlDatabase>(_ => ms_db, eReuse.PerInstance);
            container.RegisterSelf(_ => ms_appState, eReuse.PerInstance);
            container.Register<IClock, TestClock>(_ => new TestClock(), eReuse.PerApp);
            container.Register<ISqlObjMapper, SqlObjMapper>(_ => new SqlObjMapper(), eReuse.PerApp);
            container.Register<IJsonConverter, JsonConverter>(_ => new JsonConverter(), eReuse.PerApp);
            container.Register<ICoreObjMapper, CoreObjMapper>(_ => new CoreObjMapper(), eReuse.PerApp);
            container.Register<IAppSettings, AppSettings>(_ => new AppSettings("QuanoLinTests"), eReuse.PerApp);
            container.Register<IAuthService, AuthService>(_ => new AuthService(), eReuse.PerInstance);
            container.Register<IPlantService, PlantService>(_ => new PlantService(), eReuse.PerInstance);
            container.Register<IWheCalculatorFactory, WheCalculatorFactory>(_ => new WheCalculatorFactory(), eReuse.PerInstance);
            // the cloud: the demo proxies are not in the build yet
            container.Register<IAccountProxy, IAccountProxy>(_ => ms_accountProxy.As<IAccountProxy>(), eReuse.PerInstance);
            container.Register<IMobileAppProxy, IMobileAppProxy>(_ => ms_mobileAppProxy.As<IMobileAppProxy>(), eReuse.PerInstance);
            container.Register<IPlantProxy, IPlantProxy>(_ => ms_plantProxy.As<IPlantProxy>(), eReuse.PerInstance);
            // the Android side (parts 002, 003) and the demo (006)
            container.Register<ICryptoProvider, ICryptoProvider>(_ => Cloud.Of<ICryptoProvider>(("Encrypt", a => a[0]), ("Decrypt", a => a[0])).As<ICryptoProvider>(), eReuse.PerApp);
            container.Register<IAppEnvironment, IAppEnvironment>(_ => Cloud.Of<IAppEnvironment>(("get_OperatingSystem", a => eMobileOperatingSystemDTO.ANDROID)).As<IAppEnvironment>(), eReuse.PerApp);
            container.Register<IDemoEnvironment, IDemoEnvironment>(_ => Cloud.Of<IDemoEnvironment>(("IsDemoUser", a => false)).As<IDemoEnvironment>(), eReuse.PerApp);
            container.Register<ICloudNotificationEnrollerFactory, ICloudNotificationEnrollerFactory>(_ => Cloud.Of<ICloudNotificationEnrollerFactory>(
                ("Create", a => Cloud.Of<ICloudNotificationEnroller>(("Enroll", b => Task.FromResult(ResultInfo.Success()))).As<ICloudNotificationEnroller>())).As<ICloudNotificationEnrollerFactory>(), eReuse.PerApp);
        }

        public CoreServicesTests()
        {
            ms_dbFilePath = Path.Combine(Path.GetTempPath(), "QuanoLinCoreTests_" + Guid.NewGuid().ToString("N") + ".db3");
            // registered here, not once: other test classes register their own database file in the one container
            TestContainer.Container.Register<ISQLiteConnectionFactory, SQLiteConnectionFactory>(_ => new SQLiteConnectionFactory(ms_dbFilePath), eReuse.PerInstance);
            ms_db = new SqlDatabase();
            ms_appState = new AppState();
            ms_accountProxy = Cloud.Of<IAccountProxy>(("Login", a => _Ok(new LoginResultDTO_V2 { AuthToken = "new-token", Account = new AccountDTO { FirstName = "Anna" } })));
            ms_mobileAppProxy = Cloud.Of<IMobileAppProxy>(("CheckVersion", a => _Ok(true)));
            ms_plantProxy = Cloud.Of<IPlantProxy>(("AllMy", a => _Ok(new List<VelisPlantDTO>())), ("GatewayInfo", a => _Ok(new GatewayInfoDTO { IsOnline = true })));
        }

        public void Dispose()
        {
            ms_db.Dispose();
            File.Delete(ms_dbFilePath);
        }

        private static Task<ProxyResult<T>> _Ok<T>(T result) => Task.FromResult(new ProxyResult<T>(true, 200, result));

        #endregion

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
            var obtainedOn = new Injectable<IClock>()._.UtcNow.AddHours(-tokenAgeHours);
            ms_db.Logins.AddOrUpdate(new Login { UserName = "anna@example.com", Password = "secret", AuthToken = "old-token", AuthTokenObtainedOn = obtainedOn });

            var result = await new AuthService().SignIn("anna@example.com", "secret", CancellationToken.None);

            Assert.True(result.Success);
            Assert.Equal(expectedToken, (string)result.Result);
            Assert.Same(result.Result, ms_appState.AuthToken);
            Assert.Equal(cloudLogins, ms_accountProxy.Calls.Count(x => x == "Login"));
            Assert.Equal(expectedToken, ms_db.Logins.TryGet("anna@example.com").AuthToken);
        }

        [Theory]
        [InlineData(0, eLoginWorkflowResult.NoPlants)]
        [InlineData(1, eLoginWorkflowResult.Success)]
        [InlineData(2, eLoginWorkflowResult.MultiPlant)]
        public async Task Login_TellsWhereTheUserGoes_ByTheNumberOfPlants(int plants, eLoginWorkflowResult expected)
        {
            var dtos = Enumerable.Range(1, plants).Select(i => new VelisPlantDTO
            {
                GatewayId = "GW" + i, GatewaySerial = "S" + i, WheType = eWheTypeDTO.Velis, ConsumptionsSettings = new ConsumptionsSettingsDTO { Currency = eCurrencyDTO.Euro }
            }).ToList();
            ms_plantProxy.Answers["AllMy"] = a => _Ok(dtos);

            var result = await new LoginWorkflow().Login("anna@example.com", "secret", new Version(1, 0), "QuanoLinTests", CancellationToken.None);

            Assert.Equal(expected, result.Result);
            Assert.Equal(plants, ms_db.Plants.All().Count());
            Assert.Equal(plants == 1 ? "GW1" : string.Empty, ms_appState.CurrentGatewayId);
            Assert.Equal(plants == 1 ? "GW1" : null, result.GatewayId);
        }

        [Fact]
        public async Task Login_FailsAuthentication_WhenTheCloudRefusesTheCredentials()
        {
            ms_accountProxy.Answers["Login"] = a => Task.FromResult(new ProxyResult<LoginResultDTO_V2>(false, 401, null));

            var result = await new LoginWorkflow().Login("anna@example.com", "wrong", new Version(1, 0), "QuanoLinTests", CancellationToken.None);

            Assert.Equal(eLoginWorkflowResult.AuthFailed, result.Result);
            Assert.False(ms_appState.AuthToken.Authenticated);
            Assert.DoesNotContain("AllMy", ms_plantProxy.Calls);
        }

        [Fact]
        public void WheCalculator_ReadsShowersAndHeatingTimes_FromThePlantsTemperatureSteps()
        {
            ms_db.Plants.AddOrUpdate(new Plant { GatewayId = "GW1", GatewaySerial = "S1", WheType = eWheType.SuperEfficient });
            ms_db.PlantSettings.AddOrUpdate(new PlantSetting { GatewayId = "GW1", SettingId = ePlantSettingId.LdShpHeatRateHeat, Value = 20m });
            foreach (var (temperature, showers) in new[] { (40m, 1m), (50m, 2m), (60m, 3m) })
                ms_db.FuncStepItems.AddOrUpdate(new FuncStepItem { GatewayId = "GW1", Type = eFuncStepType.TemperatureVsShowers, X = temperature, Y = showers });

            var calculator = new WheCalculatorFactory().Create("GW1");

            Assert.Equal(1, calculator.ShowersFromTemperature(30m));
            Assert.Equal(1, calculator.ShowersFromTemperature(49.9m));
            Assert.Equal(2, calculator.ShowersFromTemperature(50m));
            Assert.Equal(3, calculator.ShowersFromTemperature(65m));
            Assert.Equal(50m, calculator.TemperatureFromShowers(2));
            Assert.Equal(TimeSpan.FromMinutes(30), calculator.TimeRequiredToHeatWater(40m, 50m));
            Assert.Equal(TimeSpan.Zero, calculator.TimeRequiredToHeatWater(50m, 40m));
        }

        #region Stand-ins

        /// <summary>Stands in for an interface of the cloud or of the phone: answers each call by name and records it.</summary>
        public class Cloud : DispatchProxy
        {
            public readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();
            public readonly List<string> Calls = new List<string>();

            public static Cloud Of<T>(params (string Name, Func<object[], object> Answer)[] answers)
            {
                var fake = (Cloud)(object)Create<T, Cloud>();
                foreach (var (name, answer) in answers)
                    fake.Answers[name] = answer;
                return fake;
            }

            public T As<T>() => (T)(object)this;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Calls.Add(targetMethod.Name);
                return Answers[targetMethod.Name](args);
            }
        }

        /// <summary>Stands in for JavaClock (part 002, Android).</summary>
        private sealed class TestClock : IClock
        {
            public DateTime UtcNow => DateTime.UtcNow;
            public DateTime Now => DateTime.Now;
        }

        #endregion
    }
}
