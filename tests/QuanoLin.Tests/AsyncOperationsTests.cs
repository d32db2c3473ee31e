using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models.Velis;
using BrineNex.Common.Communications.Models.Velis.TimeProg;
using QuanoLin.Mobile.Communications;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure;
using SQLite;
using UtilsLite;
using UtilsLite.Patterns;
using UtilsLite.Serialization;
using Xunit;

namespace QuanoLin.Tests
{
    /// <summary>
    /// Part 005, second half: the operation queue, the predictors and the data synchronisation, joined as MyApplication
    /// joins them (SqlDatabase on a SQLite file, PlantService, TimeProgService, the queue and its runner); the cloud is a stand-in proxy.
    /// </summary>
    public class AsyncOperationsTests
    {
        #region Services, registered as MyApplication does (TestContainer and below)

        /// <summary>
        /// The live app state that _SignInOnVelis fills; operations get a snapshot of it, not the
        /// state itself.
        /// </summary>
        private static readonly AppState ms_appState = TestContainer.Resolve<AppState>();
        /// <summary>
        /// Shared test clock: setting Fixed pins UtcNow so data staleness can be moved forward
        /// without waiting.
        /// </summary>
        private static readonly TestClock ms_clock = TestContainer.Clock;
        /// <summary>
        /// The one proxy instance that the registration below hands to the services, so the tests
        /// can set its replies and read its call records; its fields keep their values from one
        /// test to the next.
        /// </summary>
        private static readonly FakePlantDataProxy ms_proxy = new FakePlantDataProxy();
        private static readonly IDependencyResolver ms_resolver = TestContainer.Container.Resolver();

        static AsyncOperationsTests()
        {
            // registered once: the queue is started once and ResolveAll must give each executor once; the test classes
            // run one after the other, so no other class registers between these and the tests below
            var container = TestContainer.Container;
            // The factory ignores the resolver and returns ms_proxy, so whatever resolves
            // IPlantDataProxy talks to the instance the tests control.
            container.Register<IPlantDataProxy, FakePlantDataProxy>(_ => ms_proxy, eReuse.PerApp);
            container.Register<ITimeProgProxy, FakeTimeProgProxy>(_ => new FakeTimeProgProxy(), eReuse.PerApp);
            container.Register<IPlantService, PlantService>(_ => new PlantService(), eReuse.PerApp);
            container.Register<ITimeProgService, TimeProgService>(_ => new TimeProgService(), eReuse.PerApp);
            container.Register<IPredictor, Predictor>(_ => new Predictor(), eReuse.PerApp);
            container.Register<IAsyncOperationQueue, AsyncOperationQueue>(_ => new AsyncOperationQueue(), eReuse.PerApp);
            // Unlike the other registrations, the runner is PerInstance, so each resolve gives a
            // new runner.
            container.Register<IAsyncOperationRunner, AsyncOperationRunner>(_ => new AsyncOperationRunner(), eReuse.PerInstance);
            container.Register<IDataSynchronizationExecutor, VelisDataSynchronizationExecutor>(_ => new VelisDataSynchronizationExecutor(), eReuse.PerApp);

            // The queue is resolved and started here, once for the class; the tests enqueue onto
            // this running queue and never start or stop it.
            ms_resolver.Resolve<IAsyncOperationQueue>().Start();
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so this runs before every test.
        /// </summary>
        public AsyncOperationsTests()
        {
            // the tests end with the queue empty: the database and the state are emptied for the next one
            TestContainer.Reset();
        }

        /// <summary>
        /// Resolved on each access, but registered PerApp, so every test sees the same queue as the
        /// static constructor started.
        /// </summary>
        private static IAsyncOperationQueue Queue => ms_resolver.Resolve<IAsyncOperationQueue>();
        private static IDatabase Database => ms_resolver.Resolve<IDatabase>();

        /// <summary>Signs a user in on a Velis plant of its own (as LoginWorkflow leaves the app state) with the given home data.</summary>
        private static AppStateSnapshot _SignInOnVelis(string gatewayId, PlantData data)
        {
            // The serial is derived from the id: "GW-Q" gives "S-GW-Q".
            var plant = new Plant { GatewayId = gatewayId, GatewaySerial = "S-" + gatewayId, WheType = eWheType.Velis };
            Database.Plants.AddOrUpdate(plant);
            // The gateway id is set here so callers can build PlantData without one and the row
            // still belongs to the plant stored above.
            data.GatewayId = gatewayId;
            Database.PlantData.AddOrUpdate(data);

            // 32 = eAppOptions.StatisticsDisabled: no consumption reports in the synchronisation pass
            ms_appState.AuthToken = new AuthToken("token", "anna@32@example.com");
            ms_appState.AppOptions = AppOptions.FromUser("anna@32@example.com");
            ms_appState.PlantEnvironment = new PlantEnvironment(plant);
            // The snapshot is taken after every field is set; operations built from it see this
            // state even if ms_appState changes later.
            return ms_appState.TakeSnapshot();
        }

        private static void _WaitUntil(Func<bool> condition)
        {
            // The deadline is 15 s. The condition is polled every 20 ms, and the check runs only
            // while the condition is false, so a condition that becomes true in time always
            // passes.
            var timeout = DateTime.UtcNow.AddSeconds(15);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < timeout, "timed out");
                Thread.Sleep(20);
            }
        }

        #endregion

        [Fact]
        public async Task The_queue_runs_operations_one_after_the_other_and_reports_completions_and_failures()
        {
            var snapshot = _SignInOnVelis("GW-Q", new PlantData { On = true, Mode = eVelisPlantMode.Manual });
            var ran = new List<string>();
            var completed = new List<AsyncOperationBase>();
            int pendingChanges = 0;
            // The lock is taken because the queue raises the handler from its own side, not from
            // the test's thread.
            EventHandler<EventArgs<AsyncOperationBase>> onCompleted = (s, e) => { lock (completed) completed.Add(e.Value); };
            EventHandler onPendingChanged = (s, e) => Interlocked.Increment(ref pendingChanges);
            // The save delegate waits on this gate, so the queue stays on save while reload waits
            // behind it.
            var gate = new TaskCompletionSource<bool>();
            Queue.OperationCompleted += onCompleted;
            Queue.PendingOperationsChanged += onPendingChanged;
            try
            {
                var save = new TrackableDelegateAsyncOperation(eOperationId.SavePlantSettings, snapshot, async () =>
                {
                    await gate.Task;
                    ran.Add("save");
                    return ResultInfo.Success();
                });
                var reload = new TrackableDelegateAsyncOperation(eOperationId.ReloadPlantSettings, snapshot, () =>
                {
                    ran.Add("reload");
                    return Task.FromResult(ResultInfo.Failure("server error"));
                });

                Queue.Enqueue(save);
                Queue.Enqueue(reload);
                // Both operations count as pending while save is blocked; an empty ran list shows
                // that reload has not started ahead of it.
                _WaitUntil(() => Queue.PendingOperations().Count() == 2);
                Assert.Empty(ran);
                // the queue raises PendingOperationsChanged on another task (_RaisePendingOperationsChangedAsync)
                _WaitUntil(() => Volatile.Read(ref pendingChanges) > 0);

                gate.SetResult(true);
                // Reload runs only after save, so awaiting it covers both. The completion events
                // and the empty queue are still polled for afterwards, rather than assumed once
                // the task ends.
                await reload.Task;
                _WaitUntil(() => completed.Count == 2 && !Queue.AnyPendingOperations());

                Assert.Equal(new[] { "save", "reload" }, ran);
                // The events arrive in enqueue order, and the failed operation is reported as
                // completed just like the successful one.
                Assert.Equal(new AsyncOperationBase[] { save, reload }, completed);
                Assert.True(save.Result.Success);
                Assert.False(reload.Result.Success);
                Assert.Same(reload, Queue.LastCompletedOperation);
            }
            finally
            {
                // a failed assertion must not leave the shared queue blocked on the gate for the next tests
                gate.TrySetResult(true);
                // The handlers are removed because the queue outlives this test.
                Queue.OperationCompleted -= onCompleted;
                Queue.PendingOperationsChanged -= onPendingChanged;
            }
        }

        [Fact]
        public async Task A_mode_change_shows_the_predicted_state_at_once_and_the_cloud_confirms_it()
        {
            // Night mode with 3 requested showers and 1 available: switching to manual must
            // predict heating.
            var snapshot = _SignInOnVelis("GW-P", new PlantData
            {
                On = true, Mode = eVelisPlantMode.Night, RequestedShowers = 3, AvailableShowers = 1, RemainingTime = TimeSpan.Zero,
            });
            ms_proxy.SetPlantModeSucceeds = true;
            PlantData predicted = null;

            var operation = new SetManualModeAsyncOperation(new object[] { snapshot });
            // The callback reads the stored row when the queue calls it; the asserts below expect
            // it to see the predicted row, not the stored Night row.
            Queue.Enqueue(operation, () => predicted = Database.PlantData.Get("GW-P"));
            await operation.Task;

            // manual mode with fewer showers than requested: heating, time unknown
            Assert.Equal((eVelisPlantMode.Manual, eVelisPlantState.Heating, 3, PlantData.UndefinedRemainingTime),
                         (predicted.Mode, predicted.State, predicted.ProcessedRequestedShowers, predicted.RemainingTime));
            Assert.True(operation.Result.Success);
            // The proxy records the change as (old, new) = (Night, Manual).
            Assert.Equal((eVelisPlantMode.Night, eVelisPlantMode.Manual), ms_proxy.LastModeChange);

            // then SynchronizeHomeDataAsyncOperation reads the plant again, after its delay
            _WaitUntil(() => !Queue.AnyPendingOperations());
            // The proxy's mode became Manual on the successful call, so the later cloud read
            // stores Manual as well.
            Assert.Equal(eVelisPlantMode.Manual, Database.PlantData.Get("GW-P").Mode);
        }

        [Fact]
        public async Task A_failing_operation_rolls_its_prediction_back()
        {
            var snapshot = _SignInOnVelis("GW-F", new PlantData
            {
                On = true, Mode = eVelisPlantMode.Night, RequestedShowers = 2, AvailableShowers = 2, State = eVelisPlantState.Normal,
            });
            // SetPlantMode now answers 500 with Success false and leaves the proxy's mode
            // unchanged.
            ms_proxy.SetPlantModeSucceeds = false;
            PlantData predicted = null;

            var operation = new SetManualModeAsyncOperation(new object[] { snapshot });
            Queue.Enqueue(operation, () => predicted = Database.PlantData.Get("GW-F"));
            await operation.Task;
            _WaitUntil(() => !Queue.AnyPendingOperations());

            // The prediction was stored at enqueue time, before the cloud call failed.
            Assert.Equal(eVelisPlantMode.Manual, predicted.Mode);
            Assert.False(operation.Result.Success);
            var data = Database.PlantData.Get("GW-F");
            // After the failure the row is back to Night with 2 and 2 showers, so the rollback
            // restores the showers as well as the mode.
            Assert.Equal((eVelisPlantMode.Night, 2, 2), (data.Mode, data.RequestedShowers, data.AvailableShowers));
        }

        [Fact]
        public async Task A_synchronisation_pass_refreshes_stale_plant_data_and_leaves_fresh_data_alone()
        {
            // The clock is pinned to the sign-in moment, and the steps below measure staleness
            // from it.
            ms_clock.Fixed = DateTime.UtcNow;
            var snapshot = _SignInOnVelis("GW-S", new PlantData { On = true, Mode = eVelisPlantMode.Manual, WaterTemperature = 30 });
            var executors = ms_resolver.ResolveAll<IDataSynchronizationExecutor>();
            // 45 differs from the stored 30, so a refresh shows in the row.
            ms_proxy.CloudWaterTemperature = 45;
            // Calls are counted from here on, because earlier tests have already called GetData on
            // the same proxy.
            int callsBefore = ms_proxy.GetDataCalls;
            // The queue is drained first, so the call counts below come only from the explicit
            // passes.
            _WaitUntil(() => !Queue.AnyPendingOperations());

            try
            {
                // 30 s later the data of the current plant is fresh (it expires after a minute)
                ms_clock.Fixed = ms_clock.UtcNow.AddSeconds(30);
                foreach (var executor in executors)
                    await executor.Execute(snapshot, CancellationToken.None);
                Assert.Equal(callsBefore, ms_proxy.GetDataCalls);
                Assert.Equal(30, Database.PlantData.Get("GW-S").WaterTemperature);

                // 2 minutes later it is stale: the pass reads the plant from the cloud and stores it
                ms_clock.Fixed = ms_clock.UtcNow.AddMinutes(2);
                foreach (var executor in executors)
                    await executor.Execute(snapshot, CancellationToken.None);
                // Exactly one read: the one stale plant is fetched once and stored.
                Assert.Equal(callsBefore + 1, ms_proxy.GetDataCalls);
                Assert.Equal(45, Database.PlantData.Get("GW-S").WaterTemperature);
            }
            finally
            {
                // the clock is shared by the whole test run (TestContainer): back to the real time
                ms_clock.Fixed = null;
            }
        }

        #region Stand-ins

        /// <summary>Stands in for the Velis plant in the cloud (PlantDataProxy over HTTP).</summary>
        private sealed class FakePlantDataProxy : IPlantDataProxy
        {
            /// <summary>
            /// Starts as Manual and follows each successful SetPlantMode; GetData reports it.
            /// Because the proxy is shared, the value carries over between tests.
            /// </summary>
            private eVelisPlantMode m_mode = eVelisPlantMode.Manual;

            public bool SetPlantModeSucceeds { get; set; }
            public decimal CloudWaterTemperature { get; set; }
            public (eVelisPlantMode, eVelisPlantMode) LastModeChange { get; private set; }
            /// <summary>
            /// A field rather than a property, so Interlocked.Increment can take it by ref.
            /// </summary>
            public int GetDataCalls;

            public Task<ProxyResult<PlantDataDTO>> GetData(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
            {
                Interlocked.Increment(ref GetDataCalls);
                // On is always true, and the temperature is CloudWaterTemperature, which is 0
                // until a test sets it.
                var dto = new PlantDataDTO { GatewayId = gatewayId, On = true, Mode = (int)m_mode, WaterTemperature = CloudWaterTemperature };
                // Every read succeeds with status 200.
                return Task.FromResult(new ProxyResult<PlantDataDTO>(true, 200, dto));
            }

            public Task<ProxyResult<Null>> SetPlantMode(AuthToken authToken, string gatewayId, eVelisPlantMode mode, eVelisPlantMode oldMode, CancellationToken cancellationToken)
            {
                // The change is recorded even when the call is set to fail.
                LastModeChange = (oldMode, mode);
                if (SetPlantModeSucceeds)
                    m_mode = mode;
                // The status is 200 or 500 and Success follows SetPlantModeSucceeds, so the
                // operation sees a failure when it is off.
                return Task.FromResult(new ProxyResult<Null>(SetPlantModeSucceeds, SetPlantModeSucceeds ? 200 : 500, Null.Instance));
            }

            /// <summary>
            /// These calls throw NotSupportedException; no test here switches the plant or changes
            /// showers.
            /// </summary>
            public Task<ProxyResult<Null>> Switch(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<ProxyResult<Null>> SwitchEco(AuthToken authToken, string gatewayId, bool turnOn, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<ProxyResult<Null>> SetRequestedShowers(AuthToken authToken, string gatewayId, int newShowers, int oldShowers, CancellationToken cancellationToken) => throw new NotSupportedException();
        }

        /// <summary>Stands in for TimeProgProxy: the plant has no time programme the tests look at.</summary>
        private sealed class FakeTimeProgProxy : ITimeProgProxy
        {
            /// <summary>
            /// Always a failed 404 with no payload, so no time programme is ever read from the
            /// cloud.
            /// </summary>
            public Task<ProxyResult<PackedWeeklyPlanDTO>> GetTimeProg(AuthToken authToken, string gatewayId, CancellationToken cancellationToken)
                => Task.FromResult(new ProxyResult<PackedWeeklyPlanDTO>(false, 404, null));

            /// <summary>
            /// Writing a programme throws; no test here sends one.
            /// </summary>
            public Task<ProxyResult<Null>> SetTimeProg(AuthToken authToken, string gatewayId, PackedWeeklyPlanDTO packedWeeklyPlan, CancellationToken cancellationToken)
                => throw new NotSupportedException();
        }

        #endregion
    }
}
