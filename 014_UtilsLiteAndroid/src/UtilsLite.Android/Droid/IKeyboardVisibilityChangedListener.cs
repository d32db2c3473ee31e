namespace UtilsLite.Droid
{
/// <summary>
/// Implement this interface if you want to have an event when the 
/// soft keyboard is up or down
/// </summary>
public interface IKeyboardVisibilityChangedListener
{
    /// <summary>
    /// Called when the soft input keyboard is up or down
    /// </summary>
    /// <param name="visible">
    /// true when the soft keyboard is up 
    /// false when the soft keyboard is down</param>
    void OnKeyboardVisibilityChanged(bool visible);
}
}
