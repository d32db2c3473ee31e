using System;

namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// Passed to a command by the UI: asks the user to confirm, then calls one of the two actions.
    /// </summary>
    public interface IConfirmMessage
    {
        void Show(Action onConfirm, Action onCancel);
    }
}
