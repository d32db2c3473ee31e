using System;
using Android.Views;

namespace UtilsLite.Droid
{
/// <summary>
/// Listener for errors during event handler execution times
/// </summary>
public interface IOnCatastroficViewErrorListener
{
    /// <summary>
    /// gets called during exception throw ins event handler code section
    /// </summary>
    /// <param name="view">the view instance for which the error occured</param>
    /// <param name="exception">the exception that was thrown inside the event handler</param>
    void OnCatastroficViewError(View view, Exception exception);
}
}
