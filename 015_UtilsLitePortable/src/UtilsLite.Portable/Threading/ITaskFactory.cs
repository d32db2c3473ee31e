using System;

namespace UtilsLite.Threading
{
    /// <summary>
    /// Starts a callback with its state on another thread (see AsyncInvoker).
    /// </summary>
    public interface ITaskFactory
    {
        void StartNew(Action<object> callback, object state);
    }
}
