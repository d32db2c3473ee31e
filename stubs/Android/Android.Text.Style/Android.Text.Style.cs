// Stand-in for Android.Text.Style (Android platform): the tappable marks of a text, and the link (URLSpan) that Html.FromHtml
// puts on the text of an <a href>: following it asks the phone to view its address, which starts the activity whose intent
// filter takes that address's scheme, or another app of the phone.
using Android.Content;
using Android.Views;

namespace Android.Text.Style
{
    public abstract class ClickableSpan : Java.Lang.Object
    {
        /// <summary>A tap on the marked text (a text view with LinkMovementMethod calls it).</summary>
        public abstract void OnClick(View widget);
    }

    public class URLSpan : ClickableSpan
    {
        /// <summary>The extra with which Android tells the app that follows a link which app it comes from.</summary>
        private const string k_extraApplicationId = "com.android.browser.application_id";

        public URLSpan(string url)
        {
            URL = url;
        }

        public string URL { get; }

        public override void OnClick(View widget)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(URL));
            intent.PutExtra(k_extraApplicationId, widget.Context.PackageName);
            try
            {
                widget.Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                // No app of the phone views such an address: Android only logs it.
            }
        }
    }
}
