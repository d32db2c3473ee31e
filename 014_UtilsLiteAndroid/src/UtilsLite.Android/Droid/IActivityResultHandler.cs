using Android.App;
using Android.Content;

namespace UtilsLite.Droid
{
/// <summary>
/// Abstraction of handling the results of f Startactivity result
/// </summary>
public interface IActivityResultHandler
{
    /// <summary>
    /// Handle the startActivityForResult
    /// </summary>
    /// <param name="resultCode">result code from Android.App.Activity</param>
    /// <param name="data">intent From the event</param>
    void Handle(Result resultCode, Intent data, Activity activity);

    /// <summary>
    /// If an input via an intent must take place
    /// </summary>
    Intent InputIntent { get; }
}
}
