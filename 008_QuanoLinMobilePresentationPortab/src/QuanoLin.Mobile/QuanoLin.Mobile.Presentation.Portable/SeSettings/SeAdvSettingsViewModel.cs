/*
 * Keeps a form of advanced plant settings in step with the plant settings stored in the local
 * database, checks the night-mode times, and sends only changed values back to the plant service.
 * StartListeningDbEvents subscribes to database add and change events and loads the current
 * gateway's stored settings through _Refresh. Its first call also queues a fetch of settings from
 * the service. Later add or change events for the current gateway go through _Refresh too. Save
 * gathers the edited properties with _ToDictionary, queues a tracked operation, and reports
 * failures through UserMessage. _DoValidate checks NightBegin and NightEnd against the windows
 * that _Refresh builds.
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

#pragma warning disable CS4014
namespace QuanoLin.Mobile.Presentation.SeSettings
{
	public class SeAdvSettingsViewModel : VwModelWithMessage, IDbEventsObserver
	{
		/// <summary>
		/// Set by the first StartListeningDbEvents call, so the service fetch is queued once per
		/// instance. The subscription and local refresh still run on every call.
		/// </summary>
		private bool m_runOnce;

		public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();
		public readonly Injectable<ReadOnlyAppState> AppState = new Injectable<ReadOnlyAppState>();
		public readonly Injectable<IPlantService> PlantService = new Injectable<IPlantService>();
		public readonly Injectable<ISeAdvSettingsTextProvider> TextProvider = new Injectable<ISeAdvSettingsTextProvider>();
		public readonly Injectable<IAsyncOperationQueue> OperationQueue = new Injectable<IAsyncOperationQueue>();

		// Settings

		public ObservablePropertyEx<decimal> MaxTemperature { get; protected set; }
		public ObservableProperty<Range<decimal>> MaxTemperatureRange { get; protected set; }
		public ObservablePropertyEx<bool> BoostPermanent { get; protected set; }

		public ObservablePropertyEx<bool> NightModeEnabled { get; protected set; }
		public ObservablePropertyEx<TimeSpan> NightBegin { get; protected set; }
		public ObservableProperty<Range<TimeSpan>> NightBeginRange { get; protected set; }
		public ObservablePropertyEx<TimeSpan> NightEnd { get; protected set; }
		public ObservableProperty<Range<TimeSpan>> NightEndRange { get; protected set; }

		public ObservablePropertyEx<bool> AntiCoolingEnabled { get; protected set; }
		public ObservablePropertyEx<bool> AntiLegionellaEnabled { get; protected set; }
		public ObservablePropertyEx<decimal> AntiCoolingTemperature { get; protected set; }
		public ObservableProperty<Range<decimal>> AntiCoolingTemperatureRange { get; protected set; }

		public ObservableProperty<bool> Saving { get; protected set; }
		public IMvvmCommand Save { get; protected set; }

		public SeAdvSettingsViewModel()
		{
			// Unbounded until _Refresh sees MinTemperature/MaxTemperatureSafe or
			// AntiCoolingTemp/AntiCoolingTempSafe settings. Each of those replaces one bound and
			// keeps the other.
			MaxTemperatureRange.Value = new Range<decimal>(decimal.MinValue, decimal.MaxValue);
			AntiCoolingTemperatureRange.Value = new Range<decimal>(decimal.MinValue, decimal.MaxValue);

			// Whole-day windows by default. _Refresh may replace them with windows whose upper
			// bound passes 24 hours when the night crosses midnight.
			NightBeginRange.Value = new Range<TimeSpan>(TimeSpan.Zero, TimeSpan.FromHours(24));
			NightEndRange.Value = new Range<TimeSpan>(TimeSpan.Zero, TimeSpan.FromHours(24));

			this.Command(x => x.Save).AlwaysEnabled().Execute(_Save);
		}

		/// <summary>
		/// Uses the first CancellationToken found among the command arguments, or none if there is
		/// none. Returns without calling the service when no property is dirty.
		/// </summary>
		private async void _Save(object[] obj)
		{
			var token = CancellationToken.None;
			if (obj.OfType<CancellationToken>().Any())
			{
				token = obj.OfType<CancellationToken>().First();
			}

			var newValues = _ToDictionary();

			// No point in sending empty modifications to the service
			if (newValues.IsEmpty())
				return;

			IDisposable h = null;
			var noInternet = false;

			// Saving turns true here and false when the finally block disposes the handle, so the
			// flag is cleared on success, server failure, cancellation and no-internet alike.
			h = DisposableAction.Create(() => Saving.Value = true, () => Saving.Value = false);
			try
			{
				try
				{
					// Token and gateway are read once, so the queued call uses the state as it was
					// when Save ran.
					var snapshot = AppState.@_.TakeSnapshot();
					Func<Task<IResultInfo<Null>>> func = () => PlantService.@_.SetSettings(snapshot.AuthToken, snapshot.CurrentGatewayId, newValues, token);
					var setSettingsOperation = new TrackableDelegateAsyncOperation(eOperationId.SeSettingsSetSettings, snapshot, func);

					OperationQueue.@_.Enqueue(setSettingsOperation);
					await setSettingsOperation.Task;

					if (setSettingsOperation.Result.Success)
					{
						// After a successful save, turning anti-legionella off also marks the
						// stored plant data for this gateway as not running. This happens only
						// when the sent value reads as false.
						if (newValues.ContainsKey(ePlantSettingId.AntiLegionellaEnabled))
						{
							var setting = new PlantSetting {SettingId = ePlantSettingId.AntiLegionellaEnabled, Value = newValues[ePlantSettingId.AntiLegionellaEnabled]};
							if (!setting.ValueAs<bool>())
							{
								Database.@_.SePlantData.TryUpdate(AppState.@_.CurrentGatewayId, entity => entity.AntilegionellaRunning = false);
							}
						}
					}
					else
					{
						ObservablePropertyHelper.Show(UserMessage, TextProvider.@_.MsgServerError);
					}
				}
				catch (TaskCanceledException)
				{
				}
				catch (InternetUnreachableException)
				{
					// The no-internet message is shown only after the finally block has cleared
					// Saving.
					noInternet = true;
				}
			}
			finally
			{
				h?.Dispose();
			}

			if (noInternet)
			{
				ObservablePropertyHelper.Show(UserMessage, TextProvider.@_.MsgInternetUnreachable);
			}
		}


		/// <summary>
		/// Returns only the dirty properties, because every property passed here is an
		/// ObservablePropertyEx. An untouched form gives an empty dictionary, so _Save sends
		/// nothing.
		/// </summary>
		private IDictionary<ePlantSettingId, decimal> _ToDictionary()
		{
			var dict = new Dictionary<ePlantSettingId, decimal>();

			_AddToDict(dict, ePlantSettingId.AntiCoolingEnabled, AntiCoolingEnabled);
			_AddToDict(dict, ePlantSettingId.AntiLegionellaEnabled, AntiLegionellaEnabled);
			_AddToDict(dict, ePlantSettingId.NightModeEnabled, NightModeEnabled);
			_AddToDict(dict, ePlantSettingId.BoostPermanent, BoostPermanent);

			_AddToDict(dict, ePlantSettingId.AntiCoolingTemperature, AntiCoolingTemperature);
			_AddToDict(dict, ePlantSettingId.MaxTemperature, MaxTemperature);

			_AddToDict(dict, ePlantSettingId.NightModeBegin, NightBegin);
			_AddToDict(dict, ePlantSettingId.NightModeFinish, NightEnd);

			return dict;
		}

		/// <summary>
		/// Converts one property to the service's decimal form. TimeSpan values become total
		/// minutes, for example 22:30 becomes 1350. Other values go through PlantSetting.ToDecimal.
		/// Add throws if an id is already present, so each id may be passed only once per
		/// dictionary.
		/// </summary>
		private static void _AddToDict<T>(IDictionary<ePlantSettingId, decimal> dict, ePlantSettingId id, ObservableProperty<T> observable) where T : struct, IComparable
		{
			decimal value;

			var observableEx = observable as ObservablePropertyEx<T>;
			if (observableEx != null && !observableEx.IsDirty)
				return;

			if (typeof(T) == typeof(TimeSpan))
			{
				// The detour through object is needed to unbox the generic T as TimeSpan.
				value = (decimal)((TimeSpan)(object)observable.Value).TotalMinutes;
			}
			else
			{
				value = PlantSetting.ToDecimal(observable.Value);
			}

			dict.Add(id, value);
		}

		/// <summary>
		/// Accepts any subset of settings and updates only the ids it finds. Values set here have
		/// their dirty flag reset, so data loaded from storage is not sent back on the next Save.
		/// </summary>
		private void _Refresh(IEnumerable<PlantSetting> plantSettings)
		{
			var nightStart = plantSettings.FirstOrDefault(x => x.SettingId == ePlantSettingId.NightStart);
			var nightEnd = plantSettings.FirstOrDefault(x => x.SettingId == ePlantSettingId.NightEnd);

			// Needs both ends of the pair in the same call, and both non-negative; otherwise
			// NightBeginRange stays as it was. Example: start 1320 and end 360 give 22:00 and
			// 06:00. Since start is later, one day is added to the end, giving 22:00 to 30:00.
			if (nightStart != null && nightEnd != null && nightStart.Value >= 0 && nightEnd.Value >= 0)
			{
				var startTime = TimeSpan.FromMinutes((int)nightStart.Value);
				var endTime = TimeSpan.FromMinutes((int)nightEnd.Value);
				if (startTime > endTime)
				{
					endTime = endTime.Add(TimeSpan.FromDays(1));
				}
				NightBeginRange.Value = Range.Create(startTime, endTime);
			}

			var nightBegin = plantSettings.FirstOrDefault(x => x.SettingId == ePlantSettingId.NightBegin);
			var nightFinish = plantSettings.FirstOrDefault(x => x.SettingId == ePlantSettingId.NightFinish);
			// Builds NightEndRange the same way from the NightBegin/NightFinish pair.
			if (nightBegin != null && nightFinish != null && nightBegin.Value >= 0 && nightFinish.Value >= 0)
			{
				var beginTime = TimeSpan.FromMinutes((int)nightBegin.Value);
				var finishTime = TimeSpan.FromMinutes((int)nightFinish.Value);
				if (beginTime > finishTime)
				{
					finishTime = finishTime.Add(TimeSpan.FromDays(1));
				}
				NightEndRange.Value = Range.Create(beginTime, finishTime);
			}

			foreach (PlantSetting s in plantSettings)
			{
				switch (s.SettingId)
				{
					case ePlantSettingId.AntiLegionellaEnabled:
						AntiLegionellaEnabled.Value = s.ValueAs<bool>();
						AntiLegionellaEnabled.ResetDirty();
						break;
					case ePlantSettingId.MaxTemperature:
						MaxTemperature.Value = s.Value;
						MaxTemperature.ResetDirty();
						break;
					case ePlantSettingId.MinTemperature:
						// MinTemperature sets the lower bound of MaxTemperatureRange;
						// MaxTemperatureSafe sets its upper bound.
						MaxTemperatureRange.Value = new Range<decimal>(s.Value, MaxTemperatureRange.Value.UpperBound);
						break;
					case ePlantSettingId.MaxTemperatureSafe:
						MaxTemperatureRange.Value = new Range<decimal>(MaxTemperatureRange.Value.LowerBound, s.Value);
						break;
					case ePlantSettingId.BoostPermanent:
						BoostPermanent.Value = s.ValueAs<bool>();
						BoostPermanent.ResetDirty();
						break;
					case ePlantSettingId.AntiCoolingTemperature:
						AntiCoolingTemperature.Value = s.Value;
						AntiCoolingTemperature.ResetDirty();
						break;
					case ePlantSettingId.AntiCoolingTemp:
						AntiCoolingTemperatureRange.Value = new Range<decimal>(s.Value, AntiCoolingTemperatureRange.Value.UpperBound);
						break;
					case ePlantSettingId.AntiCoolingTempSafe:
						AntiCoolingTemperatureRange.Value = new Range<decimal>(AntiCoolingTemperatureRange.Value.LowerBound, s.Value);
						break;
					case ePlantSettingId.AntiCoolingEnabled:
						AntiCoolingEnabled.Value = s.ValueAs<bool>();
						AntiCoolingEnabled.ResetDirty();
						break;
					case ePlantSettingId.NightModeEnabled:
						NightModeEnabled.Value = s.ValueAs<bool>();
						NightModeEnabled.ResetDirty();
						break;
					case ePlantSettingId.NightModeBegin:
						// Stored minutes are truncated to int before conversion, so 90.7 becomes
						// 01:30.
						NightBegin.Value = TimeSpan.FromMinutes((int)s.Value);
						NightBegin.ResetDirty();
						break;
					case ePlantSettingId.NightModeFinish:
						NightEnd.Value = TimeSpan.FromMinutes((int)s.Value);
						NightEnd.ResetDirty();
						break;
				}
			}
		}

		/// <summary>
		/// Prints hours and minutes only; the days part is dropped. So 30:00 prints as "06:00",
		/// which _Validate uses for the part of the window after midnight.
		/// </summary>
		private string _ToShortTimeString(TimeSpan timeSpan)
		{
			return timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00");
		}

		private void _Handle_Database_EntityAddedOrUpdated(object sender, EventArgs<IEntity> e)
		{
			var entity = e.Value as PlantSetting;
			if (entity == null) return;
			// Settings for other gateways are ignored.
			if (entity.GatewayId != AppState.@_.CurrentGatewayId) return;

			_Refresh(entity.Enumerate());
		}

		public void StartListeningDbEvents()
		{
			// Unsubscribing first keeps repeated calls from attaching the handler twice.
			StopListeningDbEvents();

			Database.@_.EntityAdded += _Handle_Database_EntityAddedOrUpdated;
			Database.@_.EntityChanged += _Handle_Database_EntityAddedOrUpdated;

			var settings = Database.@_.PlantSettings.Where(AppState.@_.CurrentGatewayId);
			_Refresh(settings);

			if (!m_runOnce)
			{
				m_runOnce = true;

				var snapshot = AppState.@_.TakeSnapshot();
				Func<Task<IResultInfo<Null>>> getSettings = async () =>
				{
					// AlwaysExpired makes the service fetch fresh data instead of serving it from
					// cache. The result is reduced to success or failure here; this method does
					// not read the settings returned.
					var r = await PlantService.@_.GetSettings(snapshot.AuthToken, snapshot.CurrentGatewayId, CachePolicies.CacheExpirationPolicy.AlwaysExpired, CancellationToken.None);
					return r.ToNullResult();
				};

				var getSettingsOperation = new TrackableDelegateAsyncOperation(eOperationId.SeSettingsGetSettings, snapshot, getSettings);
				OperationQueue.@_.Enqueue(getSettingsOperation);
			}
		}

		public void StopListeningDbEvents()
		{
			Database.@_.EntityAdded -= _Handle_Database_EntityAddedOrUpdated;
			Database.@_.EntityChanged -= _Handle_Database_EntityAddedOrUpdated;
		}

		/// <summary>
		/// When the window passes 24 hours, it is split into [lower, 24:00] and [00:00, upper-24h],
		/// and the value must fall in either part. Example: for 22:00–30:00, 23:00 and 05:00 pass,
		/// but 12:00 gets the message filled with "22:00" and "06:00". Error text is only set here,
		/// never cleared.
		/// </summary>
		private void _Validate(ObservablePropertyEx<TimeSpan> prop, Range<TimeSpan> range, string errorMessage)
		{
			if (range.UpperBound > TimeSpan.FromHours(24))
			{
				var extraRight = range.UpperBound.Subtract(TimeSpan.FromHours(24));
				var left = _ToShortTimeString(range.LowerBound);
				var right = _ToShortTimeString(extraRight);
				var split = new List<Range<TimeSpan>>();
				split.Add(Range.Create(range.LowerBound, TimeSpan.FromHours(24)));
				split.Add(Range.Create(TimeSpan.FromHours(0), extraRight));
				var any = split.Any(x => x.Contains(prop.Value));
				if (!any)
				{
					prop.ErrorText.Value = errorMessage.FormatMe(left, right);
				}
			}
			else if (!range.Contains(prop.Value))
			{
				var left = _ToShortTimeString(range.LowerBound);
				var right = _ToShortTimeString(range.UpperBound);
				prop.ErrorText.Value = errorMessage.FormatMe(left, right);
			}
		}

		/// <summary>
		/// Both time checks run before errors are collected, so both messages can appear together,
		/// joined by CRLF.
		/// </summary>
		protected override void _DoValidate()
		{
			_Validate(NightBegin, NightBeginRange, TextProvider.@_.MsgInvalidNightStartFormatted);
			_Validate(NightEnd, NightEndRange, TextProvider.@_.MsgInvalidNightEndFormatted);

			if (AnyError())
			{
				var errors = Errors().Values.ToCommaSeparatedString("\r\n");
				ObservablePropertyHelper.Show(UserMessage, errors, UtilsLite.Patterns.Mvvm.UserMessage.eIcon.Error);
			}
		}
	}
}
