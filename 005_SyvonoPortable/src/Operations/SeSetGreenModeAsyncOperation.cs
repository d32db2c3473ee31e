/*
 * Set-mode operation fixed to Green; all behaviour comes from SeSetModeAsyncOperationBase.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeSetGreenModeAsyncOperation : SeSetModeAsyncOperationBase
    {
        #region Constructors

        public SeSetGreenModeAsyncOperation(AppStateSnapshot appState)
            :base(appState, eSePlantMode.Green)
        {
        }

        #endregion
    }
}
