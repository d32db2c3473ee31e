/*
 * Disposable contract whose only own member is a parameterless Run.
 */
using System;


namespace QuanoLin.Mobile.Core
{
    public interface IDataSynchronizationEngineLoop : IDisposable
    {
        void Run();
    }
}
