/*
 * Operation that switches the Med plant to program mode by passing eMedPlantMode.Program to the
 * shared mode-setting base.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
    public class MedSetProgramModeAsyncOperation : MedSetModeAsyncOperationBase
    {
        public MedSetProgramModeAsyncOperation(AppStateSnapshot appState) :
            base(appState, eMedPlantMode.Program)
        {
        }
    }
}
