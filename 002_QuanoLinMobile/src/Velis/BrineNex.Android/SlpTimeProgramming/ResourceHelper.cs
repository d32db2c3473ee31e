/*
 * Maps a day index from 0 to 6 to the Android resource id of a view for that day: a timebar
 * container, a week view day container or a week view day label. Each method throws
 * ArgumentOutOfRangeException for any other index.
 */
using System;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
	public static class ResourceHelper
	{
		/// <summary>
		/// Index 0 gives day0_timebar_container, the same container DayProgActivity uses for its
		/// single timebar.
		/// </summary>
		public static int TimebarContainerViewId(int idx)
		{
			switch (idx)
			{
				case 0:
					return Resource.Id.day0_timebar_container;
				case 1:
					return Resource.Id.day1_timebar_container;
				case 2:
					return Resource.Id.day2_timebar_container;
				case 3:
					return Resource.Id.day3_timebar_container;
				case 4:
					return Resource.Id.day4_timebar_container;
				case 5:
					return Resource.Id.day5_timebar_container;
				case 6:
					return Resource.Id.day6_timebar_container;
			}

			// The switch has no default case, so every index other than 0 to 6 reaches this throw.
			throw new ArgumentOutOfRangeException("idx");
		}

		/// <summary>
		/// The same 0 to 6 mapping for the per-day containers of the week view, with the throw in a
		/// default case.
		/// </summary>
		public static int DayProgContainerViewId(int idx)
		{
			switch (idx)
			{
				case 0:
					return Resource.Id.oneWeekProgMainView_day0_container;
				case 1:
					return Resource.Id.oneWeekProgMainView_day1_container;
				case 2:
					return Resource.Id.oneWeekProgMainView_day2_container;
				case 3:
					return Resource.Id.oneWeekProgMainView_day3_container;
				case 4:
					return Resource.Id.oneWeekProgMainView_day4_container;
				case 5:
					return Resource.Id.oneWeekProgMainView_day5_container;
				case 6:
					return Resource.Id.oneWeekProgMainView_day6_container;
				default:
					throw new ArgumentOutOfRangeException("idx");
			}
		}

		/// <summary>
		/// The same 0 to 6 mapping for the per-day labels of the week view; for example, 3 returns
		/// oneWeekProgMainView_day3_label.
		/// </summary>
		public static int DayLabelViewId(int idx)
		{
			switch (idx)
			{
				case 0:
					return Resource.Id.oneWeekProgMainView_day0_label;
				case 1:
					return Resource.Id.oneWeekProgMainView_day1_label;
				case 2:
					return Resource.Id.oneWeekProgMainView_day2_label;
				case 3:
					return Resource.Id.oneWeekProgMainView_day3_label;
				case 4:
					return Resource.Id.oneWeekProgMainView_day4_label;
				case 5:
					return Resource.Id.oneWeekProgMainView_day5_label;
				case 6:
					return Resource.Id.oneWeekProgMainView_day6_label;
				default:
					throw new ArgumentOutOfRangeException("idx");
			}
		}
	}
}
