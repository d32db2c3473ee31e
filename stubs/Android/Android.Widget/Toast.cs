// Stand-in for Android.Widget.Toast (Android platform): a shown toast's text is recorded in QuanoLin.AndroidStandIn.Host.Toasts.
using Android.Content;
using Android.Views;
using QuanoLin.AndroidStandIn;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string m_text;

        private Toast(Context context, string text)
        {
            m_text = text;
            // Android's toast view: a frame drawn behind the message.
            var layout = new LinearLayout(context) { Background = new Android.Graphics.Drawables.Drawable() };
            layout.AddView(new TextView(context) { Id = Android.Resource.Id.Message, Text = text });
            View = layout;
        }

        /// <summary>The toast's view: a layout with a background and a TextView of id Android.Resource.Id.Message.</summary>
        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(context, text);
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return new Toast(context, context.Resources.GetString(resId));
        }

        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show()
        {
            var message = View == null ? null : View.FindViewById(Android.Resource.Id.Message) as TextView;
            Host.Toasts.Add(message != null ? message.Text : m_text);
        }
    }
}
