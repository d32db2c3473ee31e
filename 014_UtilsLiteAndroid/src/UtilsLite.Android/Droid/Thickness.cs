namespace UtilsLite.Droid
{
    /// <summary>
    /// The four sizes around a view (margins or paddings), in pixels.
    /// </summary>
    public class Thickness
    {
        public Thickness(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }

        public int Top { get; }

        public int Right { get; }

        public int Bottom { get; }
    }
}
