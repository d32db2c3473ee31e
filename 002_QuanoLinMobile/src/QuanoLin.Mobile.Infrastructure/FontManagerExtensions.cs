using Android.Widget;

namespace QuanoLin.Mobile.Infrastructure
{
    public static class FontManagerExtensions
    {
        /// <summary>
        /// Sets the app's font (the current font manager's) on the text view, button or edit box
        /// </summary>
        public static void SetTypeface(this TextView textView)
        {
            FontManager.Current.SetTypeface(textView);
        }
    }
}
