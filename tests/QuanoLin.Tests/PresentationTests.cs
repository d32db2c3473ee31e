/*
 * Drives the screen view models against the database and the operation queue resolved from the
 * shared TestContainer. The static constructor adds the queue, the predictors and StandIn.Quiet
 * proxies for the text providers and the cloud proxies, and the instance constructor empties the
 * database and signs the app state out before each test. Each test signs a plant of one kind in
 * through _SignIn, seeds its rows, drives a view model, and catches the operation a command hands
 * to the queue through the queue's OperationQueued event in _Queued. No test starts the queue, so
 * operations stay pending and the tests can check both the pending list and the rows the commands
 * wrote locally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Presentation;
using QuanoLin.Mobile.Presentation.Home;
using QuanoLin.Mobile.Presentation.Infrastructure;
using QuanoLin.Mobile.Presentation.MedHome;
using QuanoLin.Mobile.Presentation.Reports;
using QuanoLin.Mobile.Presentation.SeHome;
using QuanoLin.Mobile.Presentation.Site;
using QuanoLin.Mobile.Presentation.SlpHome;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using SQLite;
using UtilsLite;
using UtilsLite.Patterns;
using UtilsLite.Serialization;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>
    /// Part 008: the view models of the screens, joined as MyApplication joins them (SqlDatabase on a SQLite file,
    /// the operation queue and the predictors); the queue is not started, so what a command queues stays pending.
    /// </summary>
    public class PresentationTests
    {
        #region Services, registered as MyApplication does (TestContainer and below)

        /// <summary>
        /// Resolved once when the class loads. TestContainer registers the app state with PerApp
        /// reuse over its single instance, so this is the same object that Reset clears.
        /// </summary>
        private static readonly AppState ms_appState = TestContainer.Resolve<AppState>();

        static PresentationTests()
        {
            // registered once, the queue not started: the test classes run one after the other, so no other class
            // registers between these and the tests below
            var container = TestContainer.Container;
            // With PerApp reuse, every Resolve returns one queue instance, which _Queued
            // subscribes to and the tests enqueue on.
            container.Register<IAsyncOperationQueue, AsyncOperationQueue>(_ => new AsyncOperationQueue(), eReuse.PerApp);
            container.Register<IPredictor, Predictor>(_ => new Predictor(), eReuse.PerApp);
            container.Register<ISePredictor, SePredictor>(_ => new SePredictor(), eReuse.PerApp);
            container.Register<IMedPredictor, MedPredictor>(_ => new MedPredictor(), eReuse.PerApp);
            container.Register<ISlpPredictor, SlpPredictor>(_ => new SlpPredictor(), eReuse.PerApp);

            // the texts and the phone (part 002): stand-ins
            container.Register<ISeHomeTextProvider, ISeHomeTextProvider>(_ => StandIn.Quiet<ISeHomeTextProvider>(), eReuse.PerApp);
            container.Register<IMedHomeTextProvider, IMedHomeTextProvider>(_ => StandIn.Quiet<IMedHomeTextProvider>(), eReuse.PerApp);
            container.Register<ISlpHomeTextProvider, ISlpHomeTextProvider>(_ => StandIn.Quiet<ISlpHomeTextProvider>(), eReuse.PerApp);
            container.Register<IRemainingTimeTextProvider, IRemainingTimeTextProvider>(_ => StandIn.Quiet<IRemainingTimeTextProvider>(), eReuse.PerApp);
            container.Register<ITextProvider, ITextProvider>(_ => StandIn.Quiet<ITextProvider>(), eReuse.PerApp);

            // the cloud: the operations stay queued, nothing calls it
            container.Register<IPlantService, IPlantService>(_ => StandIn.Quiet<IPlantService>(), eReuse.PerApp);
            // A StandIn.Quiet proxy that has no answer set returns the member name for a string,
            // the first argument for a byte array, the invariant culture, or the default of the
            // return type, so a call reaching it does not throw.
            container.Register<IPlantDataProxy, IPlantDataProxy>(_ => StandIn.Quiet<IPlantDataProxy>(), eReuse.PerApp);
            container.Register<ISePlantDataProxy, ISePlantDataProxy>(_ => StandIn.Quiet<ISePlantDataProxy>(), eReuse.PerApp);
            container.Register<IMedPlantDataProxy, IMedPlantDataProxy>(_ => StandIn.Quiet<IMedPlantDataProxy>(), eReuse.PerApp);
            container.Register<ISlpPlantDataProxy, ISlpPlantDataProxy>(_ => StandIn.Quiet<ISlpPlantDataProxy>(), eReuse.PerApp);
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. Reset deletes
        /// the rows through the repositories, resets the app state, turns demo mode off and clears
        /// any fixed clock time.
        /// </summary>
        public PresentationTests()
        {
            // each test starts on an empty database and a signed-out app state
            TestContainer.Reset();
        }

        private static T Resolve<T>() => TestContainer.Resolve<T>();

        /// <summary>
        /// Resolved on each access. PerApp reuse makes it the one SqlDatabase on the run's
        /// temporary file.
        /// </summary>
        private static IDatabase Database => Resolve<IDatabase>();

        /// <summary>Makes the plant of the given kind the current one (as LoginWorkflow leaves the app state).</summary>
        private static AppStateSnapshot _SignIn(string gatewayId, eWheType wheType, params (ePlantSettingId, decimal)[] settings)
        {
            // The serial is derived from the id, so each plant gets a distinct one; for example
            // "GW-V" gives "S-GW-V".
            var plant = new Plant { GatewayId = gatewayId, GatewaySerial = "S-" + gatewayId, WheType = wheType };
            Database.Plants.AddOrUpdate(plant);
            // Each tuple becomes one PlantSetting row of this gateway, for example
            // (HeatingThreshold, 55) in the Slp test.
            foreach (var (id, value) in settings)
                Database.PlantSettings.AddOrUpdate(new PlantSetting { GatewayId = gatewayId, SettingId = id, Value = value });

            // Sets a token and the current plant on the shared app state. The snapshot taken
            // afterwards is what the Velis test passes to CreateAsyncOperation.
            ms_appState.AuthToken = new AuthToken("token", "anna@example.com");
            ms_appState.PlantEnvironment = new PlantEnvironment(plant);
            return ms_appState.TakeSnapshot();
        }

        /// <summary>Runs the command and gives the operation of that id it queued (the synchronisations it queues after it aside).</summary>
        private static AsyncOperationBase _Queued(eOperationId id, Action command)
        {
            var queue = Resolve<IAsyncOperationQueue>();
            // Completed from the event handler, which may run on another thread. TrySetResult
            // keeps a second matching operation from throwing.
            var queued = new TaskCompletionSource<AsyncOperationBase>();
            EventHandler<EventArgs<AsyncOperationBase>> onQueued = (s, e) =>
            {
                // One command can queue several operations, so only the first one with the
                // requested id completes the task.
                if (e.Value.Id == id)
                    queued.TrySetResult(e.Value);
            };
            // The handler must be attached before the command runs; otherwise an operation queued
            // at once would be missed and the wait would time out.
            queue.OperationQueued += onQueued;
            try
            {
                command();
                // The ten-second bound makes a command that queues nothing fail with the id in its
                // message instead of hanging the run.
                Assert.True(queued.Task.Wait(TimeSpan.FromSeconds(10)), "no " + id + " queued");
                return queued.Task.Result;
            }
            finally
            {
                // Detaching in finally, even when the assertion throws, stops handlers from
                // earlier tests piling up on the shared queue.
                queue.OperationQueued -= onQueued;
            }
        }

        #endregion

        [Fact]
        public void A_Velis_home_command_queues_its_operation_and_is_disabled_while_it_is_pending()
        {
            var snapshot = _SignIn("GW-V", eWheType.Velis);
            // The plant starts switched off, the state in which the test expects TurnOn to be
            // enabled.
            Database.PlantData.AddOrUpdate(new PlantData { GatewayId = "GW-V", On = false, Mode = eVelisPlantMode.Manual });
            var vm = new HomeViewModel();
            vm.Refresh();
            var turnOn = (IHomeCommand)vm.Commands[eHomeCmdId.TurnOn];
            Assert.True(turnOn.IsEnabled());

            // as HomePageFragment executes a command
            var op = _Queued(eOperationId.TurnOn, () => Resolve<IAsyncOperationQueue>().Enqueue(turnOn.CreateAsyncOperation(CancellationToken.None, snapshot)));

            // The second Refresh reads the state the command wrote locally: On is already true,
            // and TurnOff rather than TurnOn is enabled while the operation is still pending.
            Assert.Equal("GW-V", op.TargetGateway);
            vm.Refresh();
            Assert.True(vm.On);
            Assert.False(turnOn.IsEnabled());
            Assert.True(vm.Commands[eHomeCmdId.TurnOff].IsEnabled());
        }

        [Fact]
        public void The_Se_home_sets_the_temperature_the_view_model_holds()
        {
            _SignIn("GW-SE", eWheType.SuperEfficient);
            Database.SePlantData.AddOrUpdate(new SePlantData { GatewayId = "GW-SE", On = true, Mode = eSePlantMode.Imemory, RequestedTemperature = 45 });
            var vm = new SeHomeViewModel();
            // The observable values are set by hand: on, Imemory mode and 45 as the desired
            // temperature.
            vm.IsOn.Value = true;
            vm.IsImemoryMode.Value = true;
            vm.DesiredTemperature.Value = 45;

            // Executing with 52 queues the Se set-temperature operation, and the stored
            // SePlantData must then hold 52.
            var op = _Queued(eOperationId.SeSetRequestedTemperature, () => vm.SetTemperature.Execute(52m));

            Assert.Equal("GW-SE", op.TargetGateway);
            Assert.Equal(52, Database.SePlantData.Get("GW-SE").RequestedTemperature);
        }

        [Fact]
        public void The_Med_home_sets_the_temperature_the_view_model_holds_within_its_maximum()
        {
            _SignIn("GW-MED", eWheType.Med);
            Database.MedPlantData.AddOrUpdate(new MedPlantData { GatewayId = "GW-MED", On = true, Mode = eMedPlantMode.Manual, RequestedTemperature = 50 });
            var vm = new MedHomeViewModel();
            vm.IsOn.Value = true;
            vm.IsManualMode.Value = true;
            // A maximum of 70 caps the request, so executing with 80 must store 70 rather than 80.
            vm.MaxDesiredTemperature.Value = 70;

            var op = _Queued(eOperationId.MedSetRequestedTemperature, () => vm.SetTemperature.Execute(80m));

            Assert.Equal("GW-MED", op.TargetGateway);
            Assert.Equal(70, Database.MedPlantData.Get("GW-MED").RequestedTemperature);
        }

        [Fact]
        public void The_Slp_home_sets_the_comfort_temperature_and_ignores_a_reload_while_one_is_pending()
        {
            // Besides the seeded threshold setting of 55, the view model is given a range of 40 to
            // 65. The request of 58 lies inside that range, so it is stored unchanged as the
            // comfort temperature.
            _SignIn("GW-SLP", eWheType.SplitLongPipe, (ePlantSettingId.HeatingThreshold, 55m));
            Database.SlpPlantData.AddOrUpdate(new SlpPlantData { GatewayId = "GW-SLP", On = true, PlantMode = eSlpPlantMode.Manual, OperativeMode = eSlpOperativeMode.Comfort, ComfortTemperature = 50 });
            var vm = new SlpHomeViewModel();
            vm.IsOn.Value = true;
            vm.IsManualMode.Value = true;
            vm.MinDesiredTemperature.Value = 40;
            vm.MaxDesiredTemperature.Value = 65;

            var op = _Queued(eOperationId.SlpSetRequestedTemperature, () => vm.SetTemperature.Execute(58m));
            Assert.Equal("GW-SLP", op.TargetGateway);
            Assert.Equal(58, Database.SlpPlantData.Get("GW-SLP").ComfortTemperature);

            // The first Reload goes through _Queued, so one SlpReloadHome is certainly pending.
            // The second runs while it is, and after a short sleep exactly one must still be
            // pending, meaning a reload is not queued twice.
            _Queued(eOperationId.SlpReloadHome, () => vm.Reload.Execute());
            vm.Reload.Execute();
            Thread.Sleep(200);
            Assert.Single(Resolve<IAsyncOperationQueue>().PendingOperationsWhere(x => x.Id == eOperationId.SlpReloadHome));
        }

        [Fact]
        public void The_site_refuses_a_location_without_its_required_parts_and_accepts_a_full_one()
        {
            var vm = new SiteViewModel();
            // A fresh view model has no country, and that is the result reported first.
            Assert.Equal(eSiteViewModelValidationResult.NullCountry, vm.Validate());

            vm.Country = new CountryItem("IT", "Italia", true, true);
            vm.Admin1 = new GeonameItem(3174618, "Lombardia", false);
            vm.City = new GeonameItem(3173435, "Milano", false);
            // An address of only spaces counts as missing, so NullAddress is reported even with
            // country, region and city set.
            vm.Address = "  ";
            Assert.Equal(eSiteViewModelValidationResult.NullAddress, vm.Validate());

            vm.Address = "Via Roma 1";
            Assert.Equal(eSiteViewModelValidationResult.Success, vm.Validate());

            // another region: the city of the former one goes
            vm.Admin1 = new GeonameItem(3170831, "Piemonte", false);
            // Setting another Admin1 clears City, so validation falls back to NullCity.
            Assert.Null(vm.City);
            Assert.Equal(eSiteViewModelValidationResult.NullCity, vm.Validate());
        }

        [Fact]
        public void The_time_picker_keeps_a_time_after_midnight_of_an_overnight_range_and_moves_one_outside_to_the_nearer_bound()
        {
            // The range wraps over midnight, so its minimum of 22:00 is greater than its maximum
            // of 01:00.
            var vm = new TimePickerViewModel { MinValue = TimeSpan.FromHours(22), MaxValue = TimeSpan.FromHours(1) };

            vm.Hours.Value = 0;
            vm.Minutes.Value = 30;
            // 00:30 lies inside the wrapped range and is kept as it is.
            vm.CoerceValues();
            Assert.Equal((0, 30), (vm.Hours.Value, vm.Minutes.Value));

            vm.Hours.Value = 3;
            vm.CoerceValues();
            // 03:00 is outside the range: it is two hours past 01:00 against five past 22:00, so
            // it moves to the nearer bound, 01:00.
            Assert.Equal((1, 0), (vm.Hours.Value, vm.Minutes.Value));
        }

        [Fact]
        public async Task The_chart_builds_the_series_of_a_report()
        {
            _SignIn("GW-CH", eWheType.Velis);
            // One hot-consumption sequence of three values for the seven-day period.
            Database.Sequences.AddOrUpdate(new Sequence
            {
                GatewayId = "GW-CH", Kind = eSequenceKind.HotConsumption, Period = eSequencePeriod.Set7DaysPeriod,
                FirstXValue = new DateTime(2026, 12, 7), YValues = new List<decimal> { 1.5m, 2m, 3m },
            });
            var vm = new ChartViewModel();

            // Selecting the seven-day period before Refresh makes the chart build the series of
            // that period.
            await vm.Commands[eChartCmdId.Set7DaysPeriod].Execute(CancellationToken.None);
            vm.Refresh();

            Assert.False(vm.IsEmpty);
            // The three stored values fill the last three of seven slots, and the four earlier
            // slots are zero. YMax must reach at least the largest value, 3.
            Assert.Equal(new[] { 0m, 0m, 0m, 0m, 1.5m, 2m, 3m }, vm.YValues[eSequenceKind.HotConsumption]);
            Assert.Equal(7, vm.XLabels.Count);
            Assert.True(vm.YMax >= 3m);
        }
    }
}
