/*
 * Set-mode operation fixed to BoostPermanent; queuing, prediction, undo and sync all come from
 * SeSetModeAsyncOperationBase.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeSetBoostPermanentModeAsyncOperation : SeSetModeAsyncOperationBase
    {
        #region Constructors

        public SeSetBoostPermanentModeAsyncOperation(AppStateSnapshot appState)
            :base(appState, eSePlantMode.BoostPermanent)
        {
        }

        #endregion
    }
}
