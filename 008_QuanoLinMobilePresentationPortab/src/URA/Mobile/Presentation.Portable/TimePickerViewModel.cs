/*
 * Keeps an hour and minute pair for a time picker inside a window set by MinValue and MaxValue.
 * The two bounds become one range: a window that crosses midnight has its upper bound moved into
 * the next day, and two zero bounds mean a full day that wraps around. Four commands each compute
 * the time one step away, are enabled only when that time is in range, and write its hour and
 * minute parts back.
 */
namespace QuanoLin.Mobile.Presentation {
	using System;
	using System.Linq;

	using UtilsLite;
	using UtilsLite.Diagnostics;
	using UtilsLite.Extensions;
	using UtilsLite.Patterns.Mvvm;

	public class TimePickerViewModel : VwModel {
		private TimeSpan m_maxValue;
		private TimeSpan m_minValue;
		private int m_minuteStep;
		/// <summary>
		/// Rebuilt from both bounds whenever either one is set, so the order in which the bounds
		/// are set does not matter.
		/// </summary>
		private Range<TimeSpan> m_timeRange;

		public ObservableProperty<int> Hours { get; protected set; }
		public ObservableProperty<int> Minutes { get; protected set; }
		public IMvvmCommand IncrementHours { get; protected set; }
		public IMvvmCommand DecrementHours { get; protected set; }
		public IMvvmCommand IncrementMinutes { get; protected set; }
		public IMvvmCommand DecrementMinutes { get; protected set; }

		public TimePickerViewModel() {
			m_minuteStep = 1;

			// Both bounds are still zero here, so the range starts as the wrapping full day, 00:00
			// to 23:59.
			m_timeRange = _CalcRange(m_minValue, m_maxValue);

			// Each command re-checks its Enabled test when Hours or Minutes changes, and that test
			// builds the same candidate time that its action later sets.
			this.Command(x => x.IncrementHours)
				.DependsOn(x => x.Hours)
				.DependsOn(x => x.Minutes)
				.Enabled(x => _IsValid(_IncrementedHours()))
				.Execute(_IncrementHours);

			this.Command(x => x.DecrementHours)
				.DependsOn(x => x.Hours)
				.DependsOn(x => x.Minutes)
				.Enabled(x => _IsValid(_DecrementedHours()))
				.Execute(_DecrementHours);

			this.Command(x => x.IncrementMinutes)
				.DependsOn(x => x.Hours)
				.DependsOn(x => x.Minutes)
				.Enabled(x => _IsValid(_IncrementedMinutes()))
				.Execute(_IncrementMinutes);

			this.Command(x => x.DecrementMinutes)
				.DependsOn(x => x.Hours)
				.DependsOn(x => x.Minutes)
				.Enabled(x => _IsValid(_DecrementedMinutes()))
				.Execute(_DecrementMinutes);
		}

		public TimeSpan MaxValue {
			get { return m_maxValue; }
			set {
				m_maxValue = value;
				m_timeRange = _CalcRange(m_minValue, m_maxValue);
			}
		}

		public TimeSpan MinValue {
			get { return m_minValue; }
			set {
				m_minValue = value;
				m_timeRange = _CalcRange(m_minValue, m_maxValue);
			}
		}

		// wiriting this manually because x:Bind uses setter and not SetValue
		public int MinuteStep {
			get { return m_minuteStep; }
			set {
				// && binds tighter than ||, so this allows 1, or any value up to 30 that divides
				// by 5 or 3: 15 and 6 pass, while 7 and 45 fail.
				Check.That<PreCondition>().WithId("170921114246").IsTrue(
					value == 1 ||
					((value % 5 == 0) || (value % 3 == 0)) && !(value > 30)
				);

				m_minuteStep = value;
			}
		}

		private bool _IsCircular {
			get {
				return m_minValue.Equals(TimeSpan.Zero) &&
				       m_maxValue.Equals(TimeSpan.Zero);
			}
		}

		private static Range<TimeSpan> _CalcRange(TimeSpan min, TimeSpan max) {
			Range<TimeSpan> timeRange;

			if (min.Equals(TimeSpan.Zero) && max.Equals(TimeSpan.Zero)) {
				timeRange =
					new Range<TimeSpan>(TimeSpan.Zero,
						TimeSpan.FromHours(23).Add(TimeSpan.FromMinutes(59)));
			}
			else {
				// A window of 23:00 to 01:00 becomes 23:00 to 1.01:00, so Contains works across
				// midnight.
				if (min > max) {
					max = max.Add(TimeSpan.FromDays(1));
				}

				timeRange = new Range<TimeSpan>(min, max);

				Check
					.That<PostCondition>().WithId("170921115709")
					.IsTrue(
						(timeRange.UpperBound - timeRange.LowerBound).Days <
						1);
			}

			return timeRange;
		}

		private void _DecrementHours(object[] obj) {
			TimeSpan newTime = _DecrementedHours();
			_TrySet(newTime);
		}

		private void _IncrementHours(object[] obj) {
			TimeSpan newTime = _IncrementedHours();
			_TrySet(newTime);
		}

		private void _IncrementMinutes(object[] obj) {
			TimeSpan newTime = _IncrementedMinutes();
			_TrySet(newTime);
		}

		/// <summary>
		/// Only the Hours and Minutes parts are written, so 1.00:30 shows as 00:30. A time outside
		/// the range leaves both values unchanged.
		/// </summary>
		private void _TrySet(TimeSpan newTime) {
			if (_IsValid(newTime)) {
				Hours.Value = newTime.Hours;
				Minutes.Value = newTime.Minutes;
			}
		}

		private void _DecrementMinutes(object[] obj) {
			TimeSpan newTime = _DecrementedMinutes();
			_TrySet(newTime);
		}

		private bool _IsValid(TimeSpan timeSpan) {
			return m_timeRange.Contains(timeSpan);
		}

		/// <summary>
		/// With the range 23:00 to 1.01:00, a shown 00:30 is outside it, so it becomes 1.00:30,
		/// which is inside. This keeps the step arithmetic in the same frame as the range.
		/// </summary>
		private TimeSpan _Time() {
			var retVal =
				TimeSpan.FromHours(Hours).Add(TimeSpan.FromMinutes(Minutes));

			if (!_IsCircular && !m_timeRange.Contains(retVal)) {
				retVal = retVal.Add(TimeSpan.FromDays(1));
			}

			return retVal;
		}

		private TimeSpan _DecrementedHours() {
			TimeSpan retVal = _Time().Add(TimeSpan.FromHours(-1));
			// In wrap mode, 00:30 minus an hour is negative and becomes 23:30.
			if (_IsCircular) {
				if (retVal.Ticks < 0) {
					retVal = retVal.Add(TimeSpan.FromDays(1));
				}
			}

			return retVal;
		}

		private TimeSpan _IncrementedHours() {
			TimeSpan retVal = _Time().Add(TimeSpan.FromHours(1));

			if (_IsCircular) {
				// In wrap mode, 23:30 plus an hour reaches 1.00:30 and wraps to 00:30.
				if (retVal.Days > 0) {
					retVal = retVal.Add(TimeSpan.FromDays(-1));
				}
			}

			return retVal;
		}

		private TimeSpan _IncrementedMinutes() {
			TimeSpan retVal =
				_Time().Add(TimeSpan.FromMinutes(m_minuteStep));

			if (_IsCircular) {
				if (retVal.Days > 0) {
					retVal = retVal.Add(TimeSpan.FromDays(-1));
				}
			}

			return retVal;
		}

		private TimeSpan _DecrementedMinutes() {
			TimeSpan retVal =
				_Time().Add(TimeSpan.FromMinutes(-m_minuteStep));

			if (_IsCircular) {
				// A negative span has negative parts, so 00:00 minus 5 minutes has Minutes of -5
				// and wraps to 23:55.
				if (retVal.Minutes < 0) {
					retVal = retVal.Add(TimeSpan.FromDays(1));
				}
			}

			return retVal;
		}

		public void CoerceValues() {
			var currentTime =
				TimeSpan.FromHours(Hours).Add(TimeSpan.FromMinutes(Minutes));

			// we are inside the range
			if (m_timeRange.Contains(currentTime) ||
			    m_timeRange.Contains(currentTime.Add(TimeSpan.FromDays(1)))) {
				return;
			}

			//check user is not specifying an overnight range, e.g. 23:00-01:00
			if (m_timeRange.UpperBound.Days >= 1) {
				TimeSpan deltaLower =
					m_timeRange.LowerBound.Subtract(currentTime);
				TimeSpan deltaUpper =
					-m_timeRange.UpperBound.Subtract(currentTime.Add(TimeSpan.FromDays(1)));

				if (deltaLower <= deltaUpper) {
					Hours.Value = m_timeRange.LowerBound.Hours;
					Minutes.Value = m_timeRange.LowerBound.Minutes;
				}
				else {
					Hours.Value = m_timeRange.UpperBound.Hours;
					Minutes.Value = m_timeRange.UpperBound.Minutes;
				}

				return;
			}

			// For a window like 08:00 to 17:00, 07:00 takes the lower bound and 18:00 takes the
			// upper bound.
			if (currentTime < m_timeRange.LowerBound) {
				Hours.Value = m_timeRange.LowerBound.Hours;
				Minutes.Value = m_timeRange.LowerBound.Minutes;
				return;
			}

			Hours.Value = m_timeRange.UpperBound.Hours;
			Minutes.Value = m_timeRange.UpperBound.Minutes;
		}
	}
}
