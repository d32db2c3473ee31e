/*
 * Sets a Slp plant to program mode by handing that mode and the snapshot to the shared Slp
 * mode-setting base.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SlpSetProgramModeAsyncOperation : SlpSetModeAsyncOperationBase
    {
        public SlpSetProgramModeAsyncOperation(AppStateSnapshot appState) : 
            base(appState, eSlpPlantMode.Program)
        {
        }
    }
}
