using Android.Graphics;
using Android.Views;

namespace UtilsLite.Droid
{
/// <summary>
/// Listener for draw events
/// </summary>
public interface IOnDrawListener
{
    /// <summary>
    /// Override this method to execute custom code during a OnDraw Event
    /// </summary>
    /// <param name="canvas">the canvas that gets drawn into during executing the OnDraw method</param>
    void OnDraw(View view, Canvas canvas);
}
}
