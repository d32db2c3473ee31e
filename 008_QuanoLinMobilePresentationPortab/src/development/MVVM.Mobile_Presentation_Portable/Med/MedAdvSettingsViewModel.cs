/*
 * View model for a plant's advanced anti-legionella settings: the on/off toggle, the maximum
 * temperature and the range that temperature may take. StartListeningDbEvents subscribes to
 * database add and change events and loads the stored plant settings for the current gateway into
 * the properties. It also enqueues a one-time fetch of the settings from the plant service. The
 * Save command collects only the values the user changed and queues a single write through the
 * operation queue, setting Saving around it. StopListeningDbEvents detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;
using CachePolicies = QuanoLin.Mobile.Core.Services.CachePolicies;

namespace QuanoLin.Mobile.Presentation.MedSettings
{
    public class MedAdvSettingsViewModel : VwModelWithMessage, IDbEventsObserver
    {
        /// <summary>
        /// Guards the remote settings fetch so it is enqueued only on the first
        /// StartListeningDbEvents call of this instance.
        /// </summary>
        private bool m_runOnce;

        public ObservablePropertyEx<decimal> MaxTemperature { get; protected set; }

        public ObservableProperty<Range<decimal>> MaxTemperatureRange { get; protected set; }

        public ObservablePropertyEx<bool> AntiLegionellaEnabled { get; protected set; }

        public ObservableProperty<bool> Saving { get; protected set; }

        public IMvvmCommand Save { get; protected set; }

        #region Fields
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();

        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();

        public readonly Injectable<IAsyncOperationQueue> OperationQueue = new Injectable<IAsyncOperationQueue>();

        public readonly Injectable<IMedAdvSettingsTextProvider> TextProvider = new Injectable<IMedAdvSettingsTextProvider>();

        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        #endregion

        public MedAdvSettingsViewModel()
        {
            // Starts unbounded so _Refresh can replace the lower or upper bound on its own as each
            // setting arrives.
            MaxTemperatureRange.Value = new Range<decimal>(decimal.MinValue, decimal.MaxValue);
            // Visibility is computed once, here, and only WheType BW80 or BW100 shows the toggle;
            // _ToDictionary leaves the toggle out when it is hidden.
            AntiLegionellaEnabled.IsVisible.Value = AppState._.WheType == eWheType.BW80 || AppState._.WheType == eWheType.BW100;

            this.Command(x => x.Save).AlwaysEnabled().Execute(_Save);
        }

        #region Commands
        /// <summary>
        /// The first CancellationToken among the command arguments is used, else
        /// CancellationToken.None. Nothing is queued when no value is dirty.
        /// </summary>
        private async void _Save(object[] obj)
        {
            var token = CancellationToken.None;
            if (obj.OfType<CancellationToken>().Any())
                token = obj.OfType<CancellationToken>().First();

            var newValues = _ToDictionary();
            if (newValues.IsEmpty())
                return;

            bool isInternetUnreachable = false;

            // Saving is true while the write runs and is reset to false when the block exits,
            // including when an exception leaves it.
            using (DisposableAction.Create(() => Saving.Value = true, () => Saving.Value = false))
            {
                try
                {
                    // The queued delegate reads the auth token and gateway id from this snapshot,
                    // not from live app state.
                    var snapshot = AppState._.TakeSnapshot();

                    var delegateOp = new TrackableDelegateAsyncOperation(eOperationId.PlantSettingsWrite, snapshot,
                        () => PlantService._.SetSettings(snapshot.AuthToken, snapshot.CurrentGatewayId, newValues, token)
                        );

                    OperationQueue._.Enqueue(delegateOp);

                    // Completes once the queue has run the operation; a failed result shows the
                    // server error message and changes no local data.
                    await delegateOp.Task;
                    if (!delegateOp.Result.Success)
                        ObservablePropertyHelper.Show(UserMessage, TextProvider._.MsgServerError);
                    else
                    {
                        // After a successful write that switched anti-legionella off, the locally
                        // stored plant data is marked as not running. For example, unticking the
                        // toggle stores ToDecimal(false) under AntilegionellaActivation, which
                        // ValueAs<bool> reads back as false.
                        if (newValues.ContainsKey(ePlantSettingId.AntilegionellaActivation))
                        {
                            var enable = new PlantSetting()
                            {
                                SettingId = ePlantSettingId.AntilegionellaActivation,
                                Value = newValues[ePlantSettingId.AntilegionellaActivation],
                            }
                            .ValueAs<bool>();
                            if (!enable)
                            {
                                Database._.MedPlantData.TryUpdate(AppState._.CurrentGatewayId, entity => entity.AntilegionellaRunning = false);
                            }
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                }
                catch (InternetUnreachableException)
                {
                    // The message is shown after the using block, so Saving is already false when
                    // the user sees it.
                    isInternetUnreachable = true;
                }
            }

            if (isInternetUnreachable)
                ObservablePropertyHelper.Show(UserMessage, TextProvider._.MsgInternetUnreachable);
        }

        /// <summary>
        /// Builds the id-to-decimal payload for the write; an empty result tells _Save there is
        /// nothing to send.
        /// </summary>
        private IDictionary<ePlantSettingId, decimal> _ToDictionary()
        {
            var dict = new Dictionary<ePlantSettingId, decimal>();

            //add all available values only

            if (AntiLegionellaEnabled.IsVisible.Value)
                _AddToDict(dict, ePlantSettingId.AntilegionellaActivation, AntiLegionellaEnabled);

            _AddToDict(dict, ePlantSettingId.MaximumAntilegionellaTemperature, MaxTemperature);

            return dict;
        }

        /// <summary>
        /// An ObservablePropertyEx that is not dirty is skipped, while a plain ObservableProperty
        /// is always added. TimeSpan values are sent as total minutes, so 1 h 30 min becomes 90.
        /// Dictionary.Add throws if the same id is added twice.
        /// </summary>
        private static void _AddToDict<T>(IDictionary<ePlantSettingId, decimal> dict, ePlantSettingId id, ObservableProperty<T> observable) where T : struct, IComparable
        {
            decimal val;
            var observableEx = observable as ObservablePropertyEx<T>;
            if (observableEx != null && !observableEx.IsDirty)
                return;
            if (typeof(T) == typeof(TimeSpan))
            {
                var ts = (TimeSpan)(object)observable.Value;
                val = (decimal)ts.TotalMinutes;
            }
            else
            {
                val = PlantSetting.ToDecimal(observable.Value);
            }
            dict.Add(id, val);
        }
        #endregion

        #region Plant settings reading/refreshing
        /// <summary>
        /// Settings loaded from the store clear the dirty flag, so they are not sent back on the
        /// next save. The range bounds are set one at a time: a minimum of 50 followed by an upper
        /// bound of 70 gives 50..70. Other ids are ignored.
        /// </summary>
        private void _Refresh(IEnumerable<PlantSetting> plantSettings)
        {
            foreach (var setting in plantSettings)
            {
                switch (setting.SettingId)
                {
                    case ePlantSettingId.AntilegionellaActivation:
                        AntiLegionellaEnabled.Value = setting.ValueAs<bool>();
                        AntiLegionellaEnabled.ResetDirty(true);
                        break;
                    case ePlantSettingId.MaximumAntilegionellaTemperature:
                        MaxTemperature.Value = setting.Value;
                        MaxTemperature.ResetDirty(true);
                        break;
                    case ePlantSettingId.MinimumAntilegionellaTemperature:
                        MaxTemperatureRange.Value = new Range<decimal>(setting.Value, MaxTemperatureRange.Value.UpperBound);
                        break;
                    case ePlantSettingId.MaximumAntilegionellaTemperature_UpperBound:
                        MaxTemperatureRange.Value = new Range<decimal>(MaxTemperatureRange.Value.LowerBound, setting.Value);
                        break;
                }
            }
        }

        private void _Handle_Database_EntityAddedOrUpdated(object sender, EventArgs<IEntity> e)
        {
            // Only PlantSetting entities for the current gateway refresh the view; other entities
            // are ignored.
            var plantSetting = e.Value as PlantSetting;
            if (plantSetting != null && plantSetting.GatewayId == AppState._.CurrentGatewayId)
                _Refresh(plantSetting.Enumerate());
        }

        public void StartListeningDbEvents()
        {
            // Detaching first keeps repeated start calls from attaching the handler twice.
            StopListeningDbEvents();

            Database._.EntityAdded += _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged += _Handle_Database_EntityAddedOrUpdated;

            var plantSettings = Database._.PlantSettings.Where(AppState._.CurrentGatewayId);
            _Refresh(plantSettings);
            // Clears the dirty state of the whole view model after loading, so a later save sends
            // only edits the user made afterwards.
            ResetDirty(true);

            if (!m_runOnce)
            {
                m_runOnce = true;
                var snapshot = AppState._.TakeSnapshot();

                var op = new TrackableDelegateAsyncOperation(eOperationId.CheckFeatures, snapshot,
                    async () =>
                    {
                        // AlwaysExpired bypasses any cached copy; the fetched settings are not
                        // assigned to properties in this method.
                        var tmp = await PlantService._.GetSettings(snapshot.AuthToken, snapshot.CurrentGatewayId, CachePolicies.CacheExpirationPolicy.AlwaysExpired, CancellationToken.None);
                        return tmp.ToNullResult();
                    });

                OperationQueue._.Enqueue(op);
            }
        }

        public void StopListeningDbEvents()
        {
            // Removing a handler that was never attached has no effect on a C# event, so this also
            // works before the first start.
            Database._.EntityAdded -= _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged -= _Handle_Database_EntityAddedOrUpdated;
        }
        #endregion
    }
}
