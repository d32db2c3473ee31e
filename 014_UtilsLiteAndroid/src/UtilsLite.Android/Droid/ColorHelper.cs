using Android.Graphics;

namespace UtilsLite.Droid
{
    /// <summary>
    /// Colours from the style sheets' strings.
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// The colour of a "#RRGGBB" or "#AARRGGBB" string.
        /// </summary>
        public static Color FromHexString(this string hex)
        {
            return Color.ParseColor(hex);
        }
    }
}
