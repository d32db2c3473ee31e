/*
 * Set-mode operation for BoostTemporary, optionally given an explicit previous mode; without one,
 * the base class takes it from stored plant data.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeSetBoostTemporaryModeAsyncOperation : SeSetModeAsyncOperationBase
    {
        #region Constructors

        public SeSetBoostTemporaryModeAsyncOperation(AppStateSnapshot appState)
            :base(appState, eSePlantMode.BoostTemporary)
        {
        }

        public SeSetBoostTemporaryModeAsyncOperation(AppStateSnapshot appState, eSePlantMode prevMode)
            : base(appState, eSePlantMode.BoostTemporary, prevMode)
        {
        }

        #endregion

        #region Methods implementation of SeSetModeAsyncOperationBase

        internal override void OnAfterEnqueue()
        {
            base.OnAfterEnqueue();
            // After the base class replaces the queued sync, this operation's own run delay is set
            // to 6000 instead of the default.
            this.WithRunDelay(6000);
        }

        #endregion
    }
}
