/*
 * Runs a data synchronization loop that follows the app's foreground state: it starts when the app
 * comes to the foreground and stops when the app is sent to the background. Start and Stop record
 * whether sync is wanted. Pause hands out disposable tokens that hold the loop stopped, and the
 * loop restarts only when the last token is released while sync is still wanted. Every change to
 * the loop, flag and token set happens under one lock.
 */
namespace QuanoLin.Mobile.Core {
    using UtilsLite;
    using UtilsLite.Diagnostics;
    using UtilsLite.Extensions;
    using UtilsLite.Patterns;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    

    public class DataSynchronizationEngine : DiagnosableObject, IDataSynchronizationEngine {

        public DataSynchronizationEngine() {
            AppForegroundStateManager._.SentToBackground += _Handle_AppForegroundStateManager_SentToBackground;
            AppForegroundStateManager._.BroughtToForeground += _Handle_AppForegroundStateManager_BroughtToForeground;
        }
        
        private void _Handle_AppForegroundStateManager_BroughtToForeground(object sender, EventArgs e) {
            Start();
        }

        private void _Handle_AppForegroundStateManager_SentToBackground(object sender, EventArgs e) {
            Stop();
        }

        private void _Start() {
            // Any existing loop is disposed before a new one is created, so calling Start twice
            // never leaves two loops running.
            if (m_loop != null) {
                m_loop.Dispose();
            }
            m_loop = new DataSynchronizationEngineLoop();
            m_loop.Run();
        }

        private void _Stop() {
            if (m_loop != null) {
                m_loop.Dispose();
                m_loop = null;
            }
        }

        public void Start() {
            lock (m_locker) {
                m_started = true;
                // While any pause is outstanding, Start only records that sync is wanted, and
                // releasing the last pause does the actual start.
                if (m_pauseRequests.Any()) {
                    return;
                }
                _Start();
            }
        }
        public void Stop() {
            lock (m_locker) {
                m_started = false;
                // Clearing the tokens means that disposing an older Pause result later removes
                // nothing and cannot restart the loop.
                m_pauseRequests.Clear();
                _Stop();
            }
        }

        public IDisposable Pause() {
            lock (m_locker) {
                // A new object for each call keeps each token distinct in the set, so nested
                // pauses are counted separately.
                var token = new object();
                m_pauseRequests.Add(token);
                _Stop();
                return DisposableAction.Create(
                    () => { },
                    () => {
                        lock (m_locker) {
                            var removed = m_pauseRequests.Remove(token);
                            // Example: with two pauses outstanding, releasing the first leaves the
                            // set non-empty, so nothing starts. Releasing the second empties the
                            // set and restarts the loop if Start is still in effect. Disposing the
                            // same token twice removes nothing the second time.
                            if (m_started && removed && m_pauseRequests.IsEmpty()) {
                                Logger.WriteDebug("Resuming DataSynchronizationEngine");
                                _Start();
                            }
                        }
                    }
                );
            }
        }

        private bool m_started;

        private IDataSynchronizationEngineLoop m_loop;
        private readonly object m_locker = new object();
        public readonly Injectable<IAppForegroundStateManager> AppForegroundStateManager = new Injectable<IAppForegroundStateManager>();
        private readonly HashSet<object> m_pauseRequests = new HashSet<object>();
    }
}
