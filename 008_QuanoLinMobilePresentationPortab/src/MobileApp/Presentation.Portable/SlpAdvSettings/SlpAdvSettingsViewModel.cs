/*
 * Backs a settings screen for two boolean plant flags and two alarm temperatures, each temperature
 * with a permitted range. StartListeningDbEvents subscribes to database add and change events and
 * loads the current gateway's stored settings through _Refresh. On its first call it also enqueues
 * a server fetch of the settings. _Refresh marks each loaded value as not dirty, so the Save
 * command sends only values edited since. _Save builds that change set, enqueues a tracked
 * SetSettings operation and reports failures through UserMessage, while StopListeningDbEvents
 * detaches the handlers.
 */
using BrineNex.Common.Communications.Portable;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Operations;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile.Presentation.SlpSettings
{
    /// <summary>
    /// Holds two pieces of instance state: the database event subscriptions and the one-time fetch
    /// flag m_runOnce.
    /// </summary>
    public class SlpAdvSettingsViewModel : VwModelWithMessage, IDbEventsObserver
    {
        #region --[ Observable Properties ]----------------------------------
        /// <summary>
        /// ObservablePropertyEx carries a dirty flag, which is what lets _AddToDict skip values the
        /// user has not changed.
        /// </summary>
        public ObservablePropertyEx<decimal> MaxTemperature { get; protected set; }
        public ObservablePropertyEx<decimal> MinTemperature { get; protected set; }
        /// <summary>
        /// Each bound of these ranges is replaced separately as range settings arrive in _Refresh.
        /// </summary>
        public ObservableProperty<Range<decimal>> MaxTemperatureRange { get; protected set; }
        public ObservableProperty<Range<decimal>> MinTemperatureRange { get; protected set; }
        public ObservablePropertyEx<bool> AntiLegionellaEnabled { get; protected set; }
        public ObservablePropertyEx<bool> PreHeatingEnabled { get; protected set; }

        /// <summary>
        /// True only while a save is running, driven by the DisposableAction in _Save.
        /// </summary>
        public ObservableProperty<bool> Saving { get; protected set; }
        public IMvvmCommand Save { get; protected set; }
        #endregion

        #region --[ Injectable Properties ]-----------------------------------
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
        public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();
        public readonly Injectable<IAsyncOperationQueue> OperationQueue = new Injectable<IAsyncOperationQueue>();
        public readonly Injectable<ISlpAdvSettingsTextProvider> TextProvider = new Injectable<ISlpAdvSettingsTextProvider>();
        public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
        #endregion

        #region --[ Construction ]-------------------------------------------
        public SlpAdvSettingsViewModel()
        {
            // Start with the full decimal span so no bound constrains anything until a range
            // setting is loaded; _Refresh then keeps the untouched bound from here.
            MaxTemperatureRange.Value = new Range<decimal>(Decimal.MinValue, Decimal.MaxValue);
            MinTemperatureRange.Value = new Range<decimal>(Decimal.MinValue, Decimal.MaxValue);
            // Save is always enabled; an empty change set is filtered inside _Save instead.
            _ = this.Command(x => x.Save)
                    .AlwaysEnabled()
                    .Execute(_Save);
        }
        /// <summary>
        /// Uses the first CancellationToken among the command arguments if there is one, otherwise
        /// None. Because the method is async void, exceptions other than the two caught below do
        /// not reach the command's caller.
        /// </summary>
        async void _Save(params object[] obj)
        {
            var token = CancellationToken.None;
            if (obj.OfType<CancellationToken>().Any())
            {
                token = obj.OfType<CancellationToken>().First();
            }
            var newValues = _ToDictionary();
            // Nothing dirty means no request is sent and Saving is never toggled.
            if (newValues.IsEmpty())
            {
                return;
            }
            // Recorded inside the using block so the unreachable message is shown only after
            // Saving is back to false.
            Boolean unreachable = false;
            // Sets Saving to true now and back to false on dispose, also when an exception leaves
            // the block.
            using (DisposableAction.Create(() => Saving.Value = true,
                                           () => Saving.Value = false))
            {
                try
                {
                    // The snapshot fixes the auth token and gateway id when the operation is
                    // built, so the request uses those values even if app state changes while it
                    // waits.
                    var snapshot = AppState._.TakeSnapshot();
                    Func<Task<IResultInfo<Null>>> waitMethod = () => PlantService._.SetSettings(snapshot.AuthToken, snapshot.CurrentGatewayId, newValues, token);
                    var waitOperation = new TrackableDelegateAsyncOperation(eOperationId.SaveSlpAdvSettings, snapshot, waitMethod);

                    // The queue runs the operation; awaiting its Task waits for completion, after
                    // which Result holds the service outcome.
                    OperationQueue._.Enqueue(waitOperation);
                    await waitOperation.Task;

                    var result = waitOperation.Result;
                    if (!result.Success)
                    {
                        UtilsLite.Patterns.Mvvm.ObservablePropertyHelper.Show(UserMessage, TextProvider._.MsgServerError);
                    }
                    else if (newValues.ContainsKey(ePlantSettingId.__10_DisableFullHpHourlyReset))
                    {
                        // Wraps the sent decimal in a PlantSetting so ValueAs<bool> reads it the
                        // same way _Refresh reads stored settings.
                        var newValue = new PlantSetting()
                        {
                            SettingId = ePlantSettingId.__10_DisableFullHpHourlyReset,
                            Value = newValues[ePlantSettingId.__10_DisableFullHpHourlyReset]
                        };
                        // Only a false value for this id touches local data; the gateway's
                        // SlpPlantData entry is moved from Off to On, and any other state is left
                        // alone.
                        if (!newValue.ValueAs<bool>())
                        {
                            //- FullHp has been enabled => hpState might need to be updated as well:
                            Database._.SlpPlantData.TryUpdate(AppState._.CurrentGatewayId, entity =>
                            {
                                if (entity.HpState == eSlpHpState.Off)
                                {
                                    entity.HpState = eSlpHpState.On;
                                }
                            });
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                    //- ignore them
                }
                catch (InternetUnreachableException)
                {
                    // Cancellation is swallowed silently, while an unreachable network is only
                    // flagged here and reported after the block.
                    unreachable = true;
                }
            }
            if (unreachable)
            {
        		UtilsLite.Patterns.Mvvm.ObservablePropertyHelper.Show(UserMessage, TextProvider._.MsgInternetUnreachable);
            }
        }
        /// <summary>
        /// Collects only changed values, so the result may be empty. For example, with just
        /// MaxTemperature edited it holds one entry under __01_AlarmTemperatureMaxValue.
        /// </summary>
        IDictionary<ePlantSettingId, decimal> _ToDictionary()
        {
            var dict = new Dictionary<ePlantSettingId, decimal>();
            // AntiLegionellaEnabled goes under the __10 id and PreHeatingEnabled under __11;
            // _Refresh reads them back under the same ids.
            _AddToDict(dict, ePlantSettingId.__10_DisableFullHpHourlyReset, AntiLegionellaEnabled);
            _AddToDict(dict, ePlantSettingId.__11_DisableSlpEngine, PreHeatingEnabled);
            _AddToDict(dict, ePlantSettingId.__01_AlarmTemperatureMaxValue, MaxTemperature);
            _AddToDict(dict, ePlantSettingId.__04_AlarmTemperatureMinValue, MinTemperature);
            return dict;
        }
        /// <summary>
        /// A plain ObservableProperty has no dirty flag and is always added, while an Ex property
        /// is added only when IsDirty. dict.Add throws if the same id is passed twice.
        /// </summary>
        static void _AddToDict<T>(IDictionary<ePlantSettingId, decimal> dict, ePlantSettingId id, ObservableProperty<T> observable) where T : struct, IComparable
        {
            Decimal value;
            var observableEx = observable as ObservablePropertyEx<T>;
            if (observableEx != null && !observableEx.IsDirty)
                return;
            // TimeSpan values are sent as total minutes, for example 1h30m becomes 90; any other
            // type goes through PlantSetting.ToDecimal.
            if (typeof(T) == typeof(TimeSpan))
            {
                value = (Decimal)((TimeSpan)(Object)observable.Value).TotalMinutes;
            }
            else
            {
                value = PlantSetting.ToDecimal(observable.Value);
            }
            dict.Add(id, value);
        }
        /// <summary>
        /// Applies each setting by its id and ignores ids not listed. Value settings also clear the
        /// dirty flag, so loaded or server-updated values are not resent on the next save.
        /// </summary>
        void _Refresh(IEnumerable<PlantSetting> plantSettings)
        {
            foreach (var setting in plantSettings)
            {
                switch (setting.SettingId)
                {
                    case ePlantSettingId.__10_DisableFullHpHourlyReset:
                        AntiLegionellaEnabled.Value = setting.ValueAs<bool>();
                        AntiLegionellaEnabled.ResetDirty(true);
                        break;

                    case ePlantSettingId.__11_DisableSlpEngine:
                        PreHeatingEnabled.Value = setting.ValueAs<bool>();
                        PreHeatingEnabled.ResetDirty(true);
                        break;

                    case ePlantSettingId.__01_AlarmTemperatureMaxValue:
                        MaxTemperature.Value = setting.Value;
                        MaxTemperature.ResetDirty(true);
                        break;

                    // Each range setting rebuilds the range from one new bound plus the current
                    // other bound, so lower and upper may arrive in either order or in separate
                    // events.
                    case ePlantSettingId.__02_AlarmTemperatureMinRange:
                        MaxTemperatureRange.Value = new Range<Decimal>(setting.Value, MaxTemperatureRange.Value.UpperBound);
                        break;

                    case ePlantSettingId.__03_AlarmTemperatureMaxRange:
                        MaxTemperatureRange.Value = new Range<Decimal>(MaxTemperatureRange.Value.LowerBound, setting.Value);
                        break;

                    case ePlantSettingId.__04_AlarmTemperatureMinValue:
                        MinTemperature.Value = setting.Value;
                        MinTemperature.ResetDirty(true);
                        break;

                    case ePlantSettingId.__05_AlarmTemperatureMinRange:
                        MinTemperatureRange.Value = new Range<Decimal>(setting.Value, MinTemperatureRange.Value.UpperBound);
                        break;

                    case ePlantSettingId.__06_AlarmTemperatureMaxRange:
                        MinTemperatureRange.Value = new Range<Decimal>(MinTemperatureRange.Value.LowerBound, setting.Value);
                        break;
                }
            }
        }
        #endregion

        #region --[ _ToShortTimeString ]-------------------------------------
        /// <summary>
        /// Formats hours and minutes with two digits each, for example 9h5m gives 09:05; whole days
        /// are dropped.
        /// </summary>
        String _ToShortTimeString(TimeSpan timeSpan)
        {
            return $"{timeSpan.Hours.ToString("00")}:{timeSpan.Minutes.ToString("00")}";
        }
        #endregion

        #region --[ Database Event Handlers ]--------------------------------

        /// <summary>
        /// Reacts only to PlantSetting entities of the current gateway; any other entity or gateway
        /// is ignored.
        /// </summary>
        void _Handle_Database_EntityAddedOrUpdated(Object sender, EventArgs<IEntity> e)
        {
            if (e.Value is PlantSetting plantSetting && plantSetting.GatewayId == AppState._.CurrentGatewayId)
            {
                _Refresh(plantSetting.Enumerate());
            }
        }
        #endregion

        #region --[ Start / Stop Listening DB Events ]-----------------------
        /// <summary>
        /// Unsubscribing first keeps the handler from being attached twice when start is called
        /// repeatedly.
        /// </summary>
        public void StartListeningDbEvents()
        {
            StopListeningDbEvents();

            Database._.EntityAdded += _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged += _Handle_Database_EntityAddedOrUpdated;

            // Loads what the database already holds so the screen has values before any event
            // arrives.
            var plantSettings = Database._.PlantSettings.Where(AppState._.CurrentGatewayId);
            _Refresh(plantSettings);
            // The fetch is enqueued only on the first start of this instance and is not awaited.
            // AlwaysExpired is passed as its cache policy, and its result is reduced to a Null
            // result.
            if (m_runOnce == false)
            {
                m_runOnce = true;
                var snapshot = AppState._.TakeSnapshot();
                Func<Task<IResultInfo<Null>>> waitMethod = async () =>
                {
                    var result = await PlantService._.GetSettings(snapshot.AuthToken, snapshot.CurrentGatewayId, QuanoLin.Mobile.Core.Services.CachePolicies.CacheExpirationPolicy.AlwaysExpired, CancellationToken.None);
                    return result.ToNullResult();
                };
                var waitOperation = new TrackableDelegateAsyncOperation(eOperationId.GetSlpAdvSettings, snapshot, waitMethod);
                OperationQueue._.Enqueue(waitOperation);
            }
        }
        bool m_runOnce;
        public void StopListeningDbEvents()
        {
            Database._.EntityAdded -= _Handle_Database_EntityAddedOrUpdated;
            Database._.EntityChanged -= _Handle_Database_EntityAddedOrUpdated;
        }
        #endregion

        #region --[ _Validate ]----------------------------------------------
        /// <summary>
        /// An upper bound beyond 24 hours is treated as wrapping past midnight and checked as two
        /// ranges. For example, 22:00 to 26:00 tests 22:00–24:00 and 00:00–02:00, and the message
        /// is given 22:00 and 02:00 as its labels.
        /// </summary>
        void _Validate(ObservablePropertyEx<TimeSpan> prop, Range<TimeSpan> range, String errorMessage)
        {
            if (range.UpperBound > TimeSpan.FromHours(24))
            {
                var fixUpper = range.UpperBound.Subtract(TimeSpan.FromHours(24));
                var lblLower = _ToShortTimeString(range.LowerBound);
                var lblUpper = _ToShortTimeString(fixUpper);
                var ranges = new List<Range<TimeSpan>>();
                ranges.Add(Range.Create(range.LowerBound, TimeSpan.FromHours(24)));
                ranges.Add(Range.Create(TimeSpan.FromHours(0), fixUpper));
                if (ranges.Any(x => x.Contains(prop.Value)) == false)
                {
                    prop.ErrorText.Value = errorMessage.FormatMe(lblLower, lblUpper);
                    return;
                }
            }
            else if (range.Contains(prop.Value) == false)
            {
                var lblLower = _ToShortTimeString(range.LowerBound);
                var lblUpper = _ToShortTimeString(range.UpperBound);
                prop.ErrorText.Value = errorMessage.FormatMe(lblLower, lblUpper);
            }
        }
        /// <summary>
        /// Joins every current error text with CRLF into a single error message; nothing is shown
        /// when there are no errors.
        /// </summary>
        protected override void _DoValidate()
        {
            if (AnyError())
            {
                var errorMessage = Errors().Values.ToCommaSeparatedString("\r\n");
                UtilsLite.Patterns.Mvvm.ObservablePropertyHelper.Show(UserMessage, errorMessage, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Error);
            }
        }
        #endregion
    }
}
