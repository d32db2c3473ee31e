/*
 * Runs the sign-in steps in a fixed order: the app version check, the sign-in, the demo setup, the
 * plant list and, when the user has exactly one plant, CompleteLogin. Each step that fails returns
 * at once with a LoginWorkflowResult that names the reason, so later steps never run.
 * CompleteLogin is public and can be called on its own for a given gateway, but it needs the
 * authenticated token that a successful sign-in leaves in AppState. It sets AppState's plant
 * environment and, while data synchronisation is paused, fetches through _GetHomeData what the
 * home page of that plant kind reads.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Core.Services.CachePolicies;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Core
{
    /// <summary>
    /// Signs the user in, loads the plants and tells the screens where the user goes next.
    /// </summary>
    public class LoginWorkflow : DiagnosableObject, ILoginWorkflow
    {
        #region Dependencies

        /// <summary>
        /// The writable state this workflow fills in: DemoMode, UserName and PlantEnvironment, and
        /// the AuthToken that CompleteLogin requires.
        /// </summary>
        public readonly Injectable<AppState> AppState = new Injectable<AppState>();
        public readonly Injectable<IAuthService> AuthService = new Injectable<IAuthService>();
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<IMobileAppProxy> MobileAppProxy = new Injectable<IMobileAppProxy>();
        public readonly Injectable<IPlantProxy> PlantProxy = new Injectable<IPlantProxy>();
        public readonly Injectable<IAppEnvironment> AppEnvironment = new Injectable<IAppEnvironment>();
        public readonly Injectable<IDemoEnvironment> DemoEnvironment = new Injectable<IDemoEnvironment>();
        public readonly Injectable<IDemoBootstrapper> DemoBootstrapper = new Injectable<IDemoBootstrapper>();
        public readonly Injectable<IDataSynchronizationEngine> DataSynchronizationEngine = new Injectable<IDataSynchronizationEngine>();

        #endregion

        #region ILoginWorkflow implementation

        /// <summary>
        /// Rejects a user or password that is empty or only whitespace. The user string may carry
        /// app options. Those options are stripped before the demo check and before UserName is
        /// stored, but the untrimmed raw string is what goes to SignIn.
        /// </summary>
        public async Task<LoginWorkflowResult> Login(string usr, string pwd, Version appVersion, string appId, CancellationToken cancellationToken)
        {
            Check.That<PreCondition>()
                .WithId("261210180101").IsNotNullOrEmpty(usr, trim: true)
                .WithId("261210180102").IsNotNullOrEmpty(pwd, trim: true)
                .WithId("261210180103").IsNotNull(appVersion);

            // The demo user talks to the demo proxies only, which serve the plants that the demo bootstrapper creates.
            AppState._.DemoMode = DemoEnvironment._.IsDemoUser(AppOptions.StripOptionsFromUser(usr.Trim()));

            var versionResult = await MobileAppProxy._.CheckVersion(AppEnvironment._.OperatingSystem, appVersion, appId, cancellationToken);
            // A failed version call is reported as a server error with no plant. A call that
            // succeeds but returns false means this app version must be upgraded.
            if (!versionResult.Success)
                return LoginWorkflowResult.ServerError(null, versionResult.StatusCode.ToFailureReason());

            if (!versionResult.Result)
                return LoginWorkflowResult.AppRequiresUpgrade();

            var signInResult = await AuthService._.SignIn(usr, pwd, cancellationToken);
            // Any sign-in failure, whatever its cause, is reported as failed authentication.
            // Transport errors here do not become ServerError.
            if (!signInResult.Success)
                return LoginWorkflowResult.AuthFailed();

            AppState._.UserName = AppOptions.StripOptionsFromUser(usr.Trim());

            // after the sign-in, which sets the app options the demo plants depend on
            if (AppState._.DemoMode)
                DemoBootstrapper._.Run();

            // The plant list is fetched with the sign-in's result and the app id.
            var plantsResult = await PlantService._.MyPlants(signInResult.Result, appId, cancellationToken);
            if (!plantsResult.Success)
                return LoginWorkflowResult.ServerError(null, plantsResult.FailureReason);

            // With no plants, sign-in ends there. With exactly one plant the workflow goes
            // straight on to CompleteLogin with that plant's gateway id. With two or more it
            // returns MultiPlant, and the caller must then call CompleteLogin with the plant it
            // chooses.
            switch (plantsResult.Result.Count)
            {
                case 0:
                    return LoginWorkflowResult.NoPlants();

                case 1:
                    return await CompleteLogin(plantsResult.Result[0].GatewayId, cancellationToken);

                default:
                    return LoginWorkflowResult.MultiPlant();
            }
        }

        /// <summary>
        /// Requires a non-empty gateway id and an AuthToken already marked as authenticated. The
        /// plant must already be in the local database, otherwise the result is MissingPlant.
        /// </summary>
        public async Task<LoginWorkflowResult> CompleteLogin(string gatewayId, CancellationToken token)
        {
            Check.That<PreCondition>()
                .WithId("261210180104").IsNotNullOrEmpty(gatewayId)
                .WithId("261210180105").IsTrue(AppState._.AuthToken.Authenticated);

            var plant = Database._.Plants.TryGet(gatewayId);
            if (plant == null)
                return LoginWorkflowResult.MissingPlant();

            // A plant already flagged as offline for 48 hours is rejected from the stored record
            // alone, before any network call. Otherwise the live gateway info decides whether the
            // gateway is online.
            if (plant.IsOffline48H)
                return LoginWorkflowResult.GatewayOffline(plant);

            var gatewayInfo = await PlantProxy._.GatewayInfo(AppState._.AuthToken, gatewayId, token);
            if (!gatewayInfo.Success)
                return LoginWorkflowResult.ServerError(plant, gatewayInfo.StatusCode.ToFailureReason());

            if (!gatewayInfo.Result.IsOnline)
                return LoginWorkflowResult.GatewayOffline(plant);

            // the synchronisation reaches the plant once its first round trip has loaded what the executors read
            using (DataSynchronizationEngine._.Pause())
            {
                // The plant environment is set before the fetch, so it is already in place for the
                // fetch and stays set if the fetch fails.
                AppState._.PlantEnvironment = new PlantEnvironment(plant);

                // The first round trip to the plant: its home page reads the plant's data from the database.
                var policy = AppState._.AppOptions.FreshDataOnLogin ? CacheExpirationPolicy.AlwaysExpired : CacheExpirationPolicy.Default;
                var dataResult = await _GetHomeData(plant, policy, token);
                if (!dataResult.Success)
                    return LoginWorkflowResult.ServerError(plant, dataResult.FailureReason);
            }

            return LoginWorkflowResult.Success(plant);
        }

        #endregion

        #region Private

        /// <summary>
        /// Fetches in three stages and returns the first failing result. First the settings, plus
        /// the function step items for SuperEfficient, Med, Andris and PowerRussis. Second, the
        /// plant's kind-specific data, flagged as the first round trip. Third, the bus errors in
        /// the system culture. Any kind not listed, such as Velis, skips the first stage and uses
        /// the generic GetData.
        /// </summary>
        private async Task<IResultInfo<object>> _GetHomeData(Plant plant, ICacheExpirationPolicy policy, CancellationToken token)
        {
            var authToken = AppState._.AuthToken;
            // Starts as a success so that kinds with no settings stage pass the check after the
            // first switch.
            IResultInfo<object> result = ResultInfo.Success<object>(null);

            switch (plant.WheType)
            {
                case eWheType.SuperEfficient:
                case eWheType.Med:
                case eWheType.Andris:
                case eWheType.PowerRussis:
                    // their home pages (and the calculators and programmes beside them) read the plant's settings and showers curve as well
                    result = await PlantService._.GetSettings(authToken, plant.GatewayId, policy, token);
                    // Function step items are requested only when the settings came back.
                    if (result.Success)
                        result = await PlantService._.GetFuncStepItems(authToken, plant.GatewayId, policy, token);
                    break;

                case eWheType.SplitLongPipe:
                    // its home page reads the plant's settings as well
                    result = await PlantService._.GetSettings(authToken, plant.GatewayId, policy, token);
                    break;
            }
            if (!result.Success)
                return result;

            // Med, Andris and PowerRussis share the Med data call, while SuperEfficient and
            // SplitLongPipe each have their own.
            switch (plant.WheType)
            {
                case eWheType.SuperEfficient:
                    result = await PlantService._.GetSeData(authToken, plant.GatewayId, policy, token, null, isFirstRoundTrip: true);
                    break;

                case eWheType.Med:
                case eWheType.Andris:
                case eWheType.PowerRussis:
                    result = await PlantService._.GetMedData(authToken, plant.GatewayId, policy, token, null, isFirstRoundTrip: true);
                    break;

                case eWheType.SplitLongPipe:
                    result = await PlantService._.GetSlpData(authToken, plant.GatewayId, policy, token, null, isFirstRoundTrip: true);
                    break;

                default:
                    result = await PlantService._.GetData(authToken, plant.GatewayId, policy, token, null, isFirstRoundTrip: true);
                    break;
            }
            if (!result.Success)
                return result;

            // with the plant's data, its bus errors, as each kind's reload-home operation loads them
            return await PlantService._.GetBusErrors(authToken, plant.GatewayId, AppEnvironment._.SystemCulture, policy, token);
        }

        #endregion
    }
}
