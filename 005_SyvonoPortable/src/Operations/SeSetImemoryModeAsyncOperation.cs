/*
 * Sets a Se plant to the Imemory mode by handing that mode and the app-state snapshot to the
 * shared Se mode-setting base.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeSetImemoryModeAsyncOperation : SeSetModeAsyncOperationBase
    {
        #region Constructors

        public SeSetImemoryModeAsyncOperation(AppStateSnapshot appState)
            :base(appState, eSePlantMode.Imemory)
        {
        }

        #endregion
    }
}
