/*
 * Operation that switches the Slp plant to manual mode by passing eSlpPlantMode.Manual to the
 * shared mode-setting base.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
    public class SlpSetManualModeAsyncOperation : SlpSetModeAsyncOperationBase
    {
        public SlpSetManualModeAsyncOperation(AppStateSnapshot appState) : 
            base(appState, eSlpPlantMode.Manual)
        {
        }
    }
}
