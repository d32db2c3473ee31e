/*
 * Defines an operation that sets the plant to eSePlantMode.DailyProgManOcho, leaving all behavior
 * to SeSetModeAsyncOperationBase.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SeSetProgramModeAsyncOperation : SeSetModeAsyncOperationBase
    {
        #region Constructors

        public SeSetProgramModeAsyncOperation(AppStateSnapshot appState)
            :base(appState, eSePlantMode.DailyProgManOcho)
        {
        }

        #endregion
    }
}
