/*
 * Sets a Med plant to manual mode by handing that mode and the snapshot to the shared Med
 * mode-setting base.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
    public class MedSetManualModeAsyncOperation : MedSetModeAsyncOperationBase
    {
        public MedSetManualModeAsyncOperation(AppStateSnapshot appState) :
            base(appState, eMedPlantMode.Manual)
        {
        }
    }
}
