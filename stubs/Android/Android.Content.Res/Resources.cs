// Stand-in for Android.Content.Res.Resources and AssetManager (Android platform): the app's strings (values/strings.xml),
// colors (values/colors.xml) and drawables by id, and the phone's display metrics.
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using QuanoLin.AndroidStandIn;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Shared = new Resources();

        private readonly DisplayMetrics m_displayMetrics = new DisplayMetrics();

        private Resources()
        {
            m_displayMetrics.SetToDefaults();
        }

        public DisplayMetrics DisplayMetrics
        {
            get { return m_displayMetrics; }
        }

        /// <summary>The English text of the string of that id, from the app's values/strings.xml.</summary>
        public string GetString(int id)
        {
            return ResourceNames.String(id);
        }

        /// <summary>As Xamarin binds it: the text as a string (the CharSequence form is GetTextFormatted on Android).</summary>
        public string GetText(int id)
        {
            return GetString(id);
        }

        /// <summary>The color of that id from values/colors.xml; black when the file does not have it (colors only change the look).</summary>
        public Color GetColor(int id)
        {
            var value = ResourceNames.Color(id);
            return value == null ? new Color(0, 0, 0) : Color.ParseColor(value);
        }

        /// <summary>A dimension in pixels: 0, as the stand-in has no dimensions (they only place views, which it does not draw).</summary>
        public int GetDimensionPixelSize(int id)
        {
            return 0;
        }

        public Drawable GetDrawable(int id)
        {
            return new BitmapDrawable { ResourceId = id };
        }

        public sealed class Theme : Java.Lang.Object
        {
            internal static readonly Theme Shared = new Theme();

            private Theme()
            {
            }

            /// <summary>Resolves a theme attribute to the resource it names (the attribute's own id stands for it here).</summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                outValue.ResourceId = resid;
                return true;
            }
        }
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal AssetManager()
        {
        }
    }
}
