/*
 * Applies the app's regular or bold typeface to text views, buttons and whole view trees. Both
 * fonts are loaded from the assets' fonts folder under names taken from the style sheet. Each font
 * is created on first use and reused afterwards, and the choice between them follows whether the
 * view's current typeface is bold.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Infrastructure
{
    public class FontManagerImpl : IFontManager
    {
        private readonly Lazy<Typeface> m_normalFont;
        private readonly Lazy<Typeface> m_boldFont;

        public FontManagerImpl(MyApplication application, QuanoLin.Mobile.Presentation.Styles.IStyleSheet styleSheet)
        {
            Check.That<PreCondition>().WithId("710201001315").IsNotNull(application);
            Check.That<PreCondition>().WithId("710201001316").IsNotNull(styleSheet);

            // The style sheet's font name is read when the font is first needed, not here; a name
            // N becomes the asset path fonts/N.
            m_boldFont = new Lazy<Typeface>(() => Typeface.CreateFromAsset(application.Assets, "fonts/{0}".FormatMe(styleSheet.FontNameBold)));
            m_normalFont = new Lazy<Typeface>(() => Typeface.CreateFromAsset(application.Assets, "fonts/{0}".FormatMe(styleSheet.FontNameRegular)));
        }


        public void SetTypeface(TextView textView)
        {
            Check.That<PreCondition>().WithId("710201001317").IsNotNull(textView);

            // A view with no typeface, or with a non-bold one, gets the regular font.
            if (textView.Typeface != null && textView.Typeface.IsBold)
            {
                textView.SetTypeface(m_boldFont.Value, TypefaceStyle.Bold);
            }
            else
            {
                textView.SetTypeface(m_normalFont.Value, TypefaceStyle.Normal);
            }
        }


        public void SetTypeface(Button buttonView)
        {
            Check.That<PreCondition>().WithId("710201001318").IsNotNull(buttonView);

            if (buttonView.Typeface != null && buttonView.Typeface.IsBold)
            {
                buttonView.SetTypeface(m_boldFont.Value, TypefaceStyle.Bold);
            }
            else
            {
                buttonView.SetTypeface(m_normalFont.Value, TypefaceStyle.Normal);
            }
        }


        public void SetTypefaceRecursive(View view)
        {
            // A Button is also a TextView, so it passes both checks and gets its typeface set
            // twice, with the same result.
            var textView = view as TextView;
            if (textView != null)
            {
                SetTypeface(textView);
            }

            var buttonView = view as Button;
            if (buttonView != null)
            {
                SetTypeface(buttonView);
            }

            // Children are visited depth-first in index order. A null view matches none of the
            // casts and is skipped.
            var viewGroup = view as ViewGroup;
            if (viewGroup != null)
            {
                for (var i = 0; i < viewGroup.ChildCount; i++)
                {
                    var child = viewGroup.GetChildAt(i);
                    SetTypefaceRecursive(child);
                }
            }
        }
    }
}
