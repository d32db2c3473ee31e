/*
 * Gives the knob container a larger layout weight on tall screens; knobGroup must sit in a
 * LinearLayout for the cast below to succeed.
 */
using Android.Widget;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
	public static class KnobHelper
	{
		public static void AdjustKnobContainerWeightIfNeeded(PageFragmentBase fragment, RelativeLayout knobGroup)
		{
			Check
				.That<PreCondition>()
					.WithId("190130122519")
						.IsNotNull(fragment)
					.WithId("190130122610")
						.IsNotNull(knobGroup);

			var metrics = fragment.Context.Resources.DisplayMetrics;
			// For 1080x2160 pixels the ratio is 2.0 and the weight becomes 40; for 1080x1920 it is
			// about 1.78 and the layout is left unchanged.
			double coeff = ((double) metrics.HeightPixels) / ((double) metrics.WidthPixels);

			if (coeff >= 1.90)
			{
				var lp = ((LinearLayout.LayoutParams) knobGroup.LayoutParameters);
				lp.Weight = 40;
				knobGroup.LayoutParameters = lp;
			}
		}
	}
}
