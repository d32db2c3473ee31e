/*
 * Extension helpers for System.Drawing.RectangleF that compute its center point and convert it to
 * Android's edge-based RectF.
 */
using System.Drawing;
using Android.Graphics;

namespace QuanoLin.Mobile.WidgetsLib
{
    public static class RectangleHelper
    {
        public static float CenterX(this RectangleF self) => self.X + self.Width / 2;
        public static float CenterY(this RectangleF self) => self.Y + self.Height / 2;

        public static RectF ToDroidRect(this RectangleF self)
        {
            // RectF takes four edges rather than a size, so Right and Bottom are passed instead of
            // Width and Height.
            return new RectF(self.Left, self.Top, self.Right, self.Bottom);
        }
    }
}
