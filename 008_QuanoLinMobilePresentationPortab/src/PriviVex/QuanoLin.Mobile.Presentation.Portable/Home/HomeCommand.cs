/*
 * Wraps a home command id together with a factory that builds the asynchronous operation for that
 * command. Callers must go through CreateAsyncOperation, because Execute always throws. The view
 * model sets Enabled from the plant state, and RequiresWriteAccess is false only for Reload.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuanoLin.Mobile.Core.Operations;
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Presentation.Home
{
    internal class HomeCommand : IHomeCommand, IEnablable
    {
        private readonly eHomeCmdId m_id;
        private readonly Func<Object[], AsyncOperationBase> m_factory;

        /// <summary>
        /// A null factory fails the precondition check, so CreateAsyncOperation can invoke it
        /// without a guard.
        /// </summary>
        internal HomeCommand(eHomeCmdId id, Func<Object[], AsyncOperationBase> factory)
        {
            Check.That<PreCondition>()
                .WithId("150828132946")
                .IsNotNull(factory);

            m_id = id;
            m_factory = factory;
        }

        #region IHomeCommand

        #region ICommand<>

        public Boolean IsEnabled()
        {
            return Enabled;
        }

        public Task<IResultInfo<Null>> Execute(CancellationToken cancellationToken, params Object[] args)
        {
            throw new NotSupportedException("CreateAsyncOperation must be used");
        }

        #endregion

        public eHomeCmdId Id
        {
            get { return m_id; }
        }

        /// <summary>
        /// Only args reach the factory; the cancellation token is not passed on.
        /// </summary>
        public AsyncOperationBase CreateAsyncOperation(CancellationToken cancellationToken, params Object[] args)
        {
            return m_factory.Invoke(args);
        }

        public Boolean RequiresWriteAccess
        {
            get
            {
                if (Id == eHomeCmdId.Reload)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public Boolean Enabled { get; set; }

        #endregion
    }
}
