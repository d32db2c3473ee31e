using Android.Views;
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

        /// <summary>
        /// Sets the app's font on the view and on every text view, button or edit box under it
        /// </summary>
        public static void SetTypefaceRecursive(this View view)
        {
            FontManager.Current.SetTypefaceRecursive(view);
        }
    }
}
