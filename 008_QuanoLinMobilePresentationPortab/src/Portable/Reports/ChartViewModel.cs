/*
 * Builds the data for a hot-consumption chart of the current gateway's plant over a chosen period.
 * The period commands only set CurrentPeriod, so Refresh must run afterwards to read that
 * gateway's sequences for the period and fill IsEmpty, YMax, YValues and XLabels. Values are
 * left-padded with zeros to a fixed number of slots per period, and the start date is moved back
 * so the labels line up with those slots. YMax is the largest sum at one index across the
 * sequences, rounded either as currency or as kWh depending on ShowAsCurrency. Settings, database,
 * texts and clock come from the Injectable fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Configuration;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Presentation.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Presentation.Reports
{
	public class ChartViewModel : ViewModelBase<eChartCmdId>, IChartViewModel
	{
		/// <summary>
		/// Shared read-only empty map, assigned to YValues whenever Refresh finds no data.
		/// </summary>
		static readonly IDictionary<eSequenceKind, IList<decimal>> ms_emptyYValues =
			new Dictionary<eSequenceKind, IList<decimal>>().AsReadOnly();

		public ChartViewModel()
		{
			// Sets the default period only; no data is loaded until Refresh is called.
			CurrentPeriod = eSequencePeriod.Set24HoursPeriod;
			
			// Each registered command sets CurrentPeriod and returns a completed success result.
			Commands.Register(_CreateSet24HoursPeriodCommand());
			Commands.Register(_CreateSet7DaysPeriodCommand());
			Commands.Register(_CreateSet365DaysPeriodCommand());
			Commands.Register(_CreateSet30DaysPeriodCommand());
		}



		ICommand<eChartCmdId> _CreateSet24HoursPeriodCommand()
		{
			return new RelayCommand<eChartCmdId>(eChartCmdId.Set24HoursPeriod, (token, objects) =>
			{
				CurrentPeriod = eSequencePeriod.Set24HoursPeriod;
				return Task.FromResult<IResultInfo<Null>>(ResultInfo.Success<Null>(null));
			});
		}

		ICommand<eChartCmdId> _CreateSet7DaysPeriodCommand()
		{
			return new RelayCommand<eChartCmdId>(eChartCmdId.Set7DaysPeriod, (token, objects) =>
			{
				CurrentPeriod = eSequencePeriod.Set7DaysPeriod;
				return Task.FromResult<IResultInfo<Null>>(ResultInfo.Success<Null>(null));
			});
		}

		ICommand<eChartCmdId> _CreateSet30DaysPeriodCommand()
		{
			return new RelayCommand<eChartCmdId>(eChartCmdId.Set30DaysPeriod, (token, objects) =>
			{
				CurrentPeriod = eSequencePeriod.Set30DaysPeriod;
				return Task.FromResult<IResultInfo<Null>>(ResultInfo.Success<Null>(null));
			});
		}

		ICommand<eChartCmdId> _CreateSet365DaysPeriodCommand()
		{
			return new RelayCommand<eChartCmdId>(eChartCmdId.Set365DayPeriod, (token, objects) =>
			{
				CurrentPeriod = eSequencePeriod.Set365DaysPeriod;
				return Task.FromResult<IResultInfo<Null>>(ResultInfo.Success<Null>(null));
			});
		}

		/// <summary>
		/// Adds up the values at the same index across all sequences and returns the largest of
		/// these sums. Shorter sequences add 0 past their end, and the result is never below 0
		/// because the running maximum starts at 0. Example: [1,4] and [2] give 3 at index 0 and 4
		/// at index 1, so the result is 4.
		/// </summary>
		decimal _CalculateMax(IEnumerable<Sequence> sequences)
		{
			Check.That<PreCondition>()
				.WithId("150112162032").IsNotNull(sequences)
				.WithId("150112162047").IsNotNull(sequences.Any());
			// The longest sequence sets how many indexes are summed.
			var sequenceWithMaxLength = sequences.OrderByDescending(s => s.YValues.Count).First();
			var sum = 0m;
			for (var i = 0; i < sequenceWithMaxLength.YValues.Count; i++)
			{
				var sumOnOrderAllSequences = 0m;
				foreach (var sequence in sequences)
				{
					var sequenceValue = sequence.YValues.ElementAtOrDefault(i);
					sumOnOrderAllSequences += sequenceValue;
				}
				sum = Math.Max(sum, sumOnOrderAllSequences);
			}
			return sum;
		}

		/// <summary>
		/// Keeps only HotConsumption sequences, so every value Refresh shows passes through this
		/// filter.
		/// </summary>
		protected IEnumerable<Sequence> _Filter(IEnumerable<Sequence> sequence)
		{
			return sequence.Where(s => s.Kind == eSequenceKind.HotConsumption);
		}

		public override void Refresh()
		{
			IsCurrencyKwhSwitchVisible = AppSettings.@_.ConsumptionsAsCurrencyEnabled;
			var plant = Database.@_.Plants.Get(AppState.@_.CurrentGatewayId);
			// Sorting longest-first makes sequence below the longest one.
			var sequences = _Filter(Database.@_.Sequences.Where(AppState.@_.CurrentGatewayId, CurrentPeriod))
				.OrderByDescending(x => x.YValues.Count).ToArray();
			var sequence = sequences.FirstOrDefault();
			var mutableXLabels = new List<string>();
			DateTime startDate;
			if (sequence == null || sequence.YValues.IsEmpty())
			{
				IsEmpty = true;
				YValues = ms_emptyYValues;

				// With no data, the window ends at the plant's local time now.
				startDate = plant.LocalTime(Clock.@_);

				switch (CurrentPeriod)
				{
					case eSequencePeriod.Set24HoursPeriod:
						{
							// An odd rounded hour steps back one hour so labels fall on even
							// hours. Going back 22 hours then gives 12 two-hour labels ending at
							// that hour, e.g. 15:00 becomes 14:00, so labels run 16, 18, …, 14.
							var roundedDateTime = startDate.RoundToHours();
							var timeSpan = roundedDateTime.TimeOfDay;
							if (timeSpan.Hours % 2 != 0)
								roundedDateTime = roundedDateTime.AddHours(-1);
							startDate = roundedDateTime.AddHours(-22);
							break;
						}
					case eSequencePeriod.Set7DaysPeriod:
						startDate = startDate.AddDays(-7);
						break;
					case eSequencePeriod.Set30DaysPeriod:
						startDate = startDate.AddDays(-30);
						break;
					case eSequencePeriod.Set365DaysPeriod:
						startDate = startDate.AddMonths(-12);
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			else
			{
				IsEmpty = false;
				switch (CurrentPeriod)
				{
					case eSequencePeriod.Set24HoursPeriod:
						// Shifts back from the first value by the slots left empty, matching the
						// zero padding in _Normalize. Example: 24 hours with 5 values means 7
						// padded two-hour slots, so -24 + 10 = -14 hours. The other periods work
						// the same way: 7 one-day slots, 15 two-day slots or 12 months.
						startDate = sequence.FirstXValue.AddHours(-24 + sequences.First().YValues.Count * 2);
						break;
					case eSequencePeriod.Set7DaysPeriod:
						startDate = sequence.FirstXValue.AddDays(-7 + sequences.First().YValues.Count);
						break;
					case eSequencePeriod.Set30DaysPeriod:
						startDate = sequence.FirstXValue.AddDays(-30 + sequences.First().YValues.Count * 2);
						break;
					case eSequencePeriod.Set365DaysPeriod:
						startDate = sequence.FirstXValue.AddMonths(-12 + sequences.First().YValues.Count);
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				// ToDictionary throws ArgumentException if two sequences share a Kind.
				var dictionary = sequences.ToDictionary(s => s.Kind, s => s.YValues);
				YMax = _CalculateMax(sequences);
				// Only YMax is multiplied by the electricity cost; YValues stay in the stored
				// units.
				if (ShowAsCurrency)
				{
					YMax = CustomRoundFunction.RoundCurrency(YMax*(decimal)plant.ElectricityCost.ValueOrDefault());
				}
				else
				{
					YMax = CustomRoundFunction.RoundKwh(YMax);
				}
				YValues = _Normalize(dictionary);
			}

			switch (CurrentPeriod)
			{
				case eSequencePeriod.Set24HoursPeriod:
					// Twelve two-digit hour labels, two hours apart.
					for (var i = 0; i < 12; i++)
					{
						var label = startDate.Hour.ToString("00");
						mutableXLabels.Add(label);
						startDate = startDate.AddHours(2);
					}
					break;
				case eSequencePeriod.Set7DaysPeriod:
					for (var i = 0; i < 7; i++)
					{
						// One-letter weekday name for each of the 7 days.
						var em = AppEnvironment.@_.SystemCulture.OneLetterDayOfWeek(startDate.DayOfWeek);
						mutableXLabels.Add(em);
						startDate = startDate.AddDays(1);
					}
					break;
				case eSequencePeriod.Set30DaysPeriod:
					// Only the first and last day of the 30-day window are labelled, 29 days
					// apart.
					mutableXLabels.Add(startDate.Day.ToString());
					startDate = startDate.AddDays(29);
					mutableXLabels.Add(startDate.Day.ToString());
					break;
				case eSequencePeriod.Set365DaysPeriod:
				{
					string label;
					// Chinese cultures use the abbreviated month name; others use the first three
					// letters of the full name, capitalized.
					if (AppEnvironment.@_.SystemCulture.TwoLetterISOLanguageName.ToUpper() == "ZH")
					{
						label = AppEnvironment.@_.SystemCulture.DateTimeFormat.GetAbbreviatedMonthName(startDate.Month);
					}
					else
					{
						label = AppEnvironment.@_.SystemCulture.DateTimeFormat.MonthNames[startDate.Month - 1].Left(3).Capitalize();
					}
					mutableXLabels.Add(label);

					// Eleven months on gives the last of the 12 monthly slots.
					startDate = startDate.AddMonths(11);
					if (AppEnvironment.@_.SystemCulture.TwoLetterISOLanguageName.ToUpper() == "ZH")
					{
						label = AppEnvironment.@_.SystemCulture.DateTimeFormat.GetAbbreviatedMonthName(startDate.Month);
					}
					else
					{
						label = AppEnvironment.@_.SystemCulture.DateTimeFormat.MonthNames[startDate.Month - 1].Left(3).Capitalize();
					}
					mutableXLabels.Add(label);
					break;
				}
				default:
					throw new ArgumentOutOfRangeException();
			}

			XLabels = mutableXLabels.AsReadOnly();
		}

		/// <summary>
		/// Right-aligns each sequence in a list of the period's slot count, padding zeros in front.
		/// Example: capacity 12 with [a,b,c] gives nine zeros, then a, b and c. With more values
		/// than capacity, the first loop does not run and all values are copied, so the list grows
		/// past capacity.
		/// </summary>
		Dictionary<eSequenceKind, IList<decimal>> _Normalize(ICollection<KeyValuePair<eSequenceKind, IList<decimal>>> dictionary)
		{
			var showedItems = new Dictionary<eSequenceKind, IList<decimal>>(dictionary.Count);
			foreach (var pair in dictionary)
			{
				int capacity;
				switch (CurrentPeriod)
				{
					case eSequencePeriod.Set24HoursPeriod:
						capacity = 12;
						break;
					case eSequencePeriod.Set7DaysPeriod:
						capacity = 7;
						break;
					case eSequencePeriod.Set30DaysPeriod:
						capacity = 15;
						break;
					case eSequencePeriod.Set365DaysPeriod:
						capacity = 12;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				var shownValues = new List<decimal>(capacity);
				for (var i = 0; i < capacity - pair.Value.Count; i++)
				{
					shownValues.Add(0M);
				}
				for (var i = capacity - pair.Value.Count; i < capacity; i++)
				{
					shownValues.Add(pair.Value[i - capacity + pair.Value.Count]);
				}
				showedItems.Add(pair.Key, shownValues);
			}
			return showedItems;
		}

		public eSequencePeriod CurrentPeriod { get; protected set; }
		public IList<string> XLabels { get; protected set; }
		public IDictionary<eSequenceKind, IList<decimal>> YValues { get; protected set; }
		/// <summary>
		/// Set by Refresh when the longest filtered sequence is missing or has no values.
		/// </summary>
		public bool IsEmpty { get; private set; }

		/// <summary>
		/// Units of measure which may be displayed with values.
		/// </summary>
		public string UnitOfMeasure
		{
			get
			{
				// Currency mode shows the plant's currency symbol instead of the text provider's
				// unit.
				if (ShowAsCurrency)
					return Currency;

				return TextProvider.@_.UnitOfMeasure();
			}
		}

		/// <summary>
		/// Set only in the non-empty branch of Refresh.
		/// </summary>
		public decimal YMax { get; private set; }

		public string YMaxFormatted
		{
			get
			{
				if (ShowAsCurrency)
				{
					return CustomRoundFunction.CurrencyFormatted(YMax) + UnitOfMeasure;
				}
				return CustomRoundFunction.KwhFormatted(YMax) + UnitOfMeasure;
			}
		}

		public bool CanBeShownAsCurrency
		{
			// Looks up the plant again on every read, so it follows gateway changes without a
			// Refresh.
			get { return Database.@_.Plants.Get(AppState.@_.CurrentGatewayId).ElectricityCost != null; }
		}

		bool m_showAsCurrency;

		public bool ShowAsCurrency
		{
			get
			{
				return m_showAsCurrency;
			}
			set
			{
				// Turning currency on requires an electricity cost on the plant; turning it off is
				// always allowed.
				Check.That<PreCondition>().WithId("180209105610").IsTrue(CanBeShownAsCurrency || !value);
				m_showAsCurrency = value;
			}
		}

		/// <summary>
		/// Copied from the app settings at the start of each Refresh.
		/// </summary>
		public bool IsCurrencyKwhSwitchVisible { get; private set; }

		public string Currency
		{
			get
			{
				var plant = Database.@_.Plants.Get(AppState.@_.CurrentGatewayId);
				return CurrencyHelper.GetCurrencySymbol(plant.Currency);
			}
		}

		public readonly Injectable<IAppSettings> AppSettings = new Injectable<IAppSettings>();
		public readonly Injectable<Entities.Repos.IDatabase> Database = new Injectable<Entities.Repos.IDatabase>();
		public readonly Injectable<ITextProvider> TextProvider = new Injectable<ITextProvider>();
		public readonly Injectable<IClock> Clock = new Injectable<IClock>();
	}
}
