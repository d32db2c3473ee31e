// Stand-in for Android.Graphics.Drawables (Android platform): a drawable is the id of its resource or a color; nothing is drawn.
namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        /// <summary>The id of the drawable resource it was made from (0 when it was not).</summary>
        public int ResourceId { get; internal set; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public Bitmap Bitmap { get; } = new Bitmap();
    }
}
