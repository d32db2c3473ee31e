/*
 * Contract to start and stop synchronization. Pause returns an IDisposable handle.
 */
using System;

namespace QuanoLin.Mobile.Core
{
    public interface IDataSynchronizationEngine
    {
        void Start(); 

        void Stop();


        IDisposable Pause();
    }
}
