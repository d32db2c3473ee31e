using System;


namespace QuanoLin.Mobile.Core
{
    /// <summary>
    /// An object that receives information about the application"s foreground state.
    /// Used for controlling async polling data flow on application's foreground/background state. 
    /// Make data polls on application"s foreground and terminate them on application"s background
    /// 
    /// </summary>
    public interface IAppForegroundStateManager
    {
        bool IsForegroundApp { get; }

        event EventHandler BroughtToForeground;

        event EventHandler SentToBackground;
    }
}
