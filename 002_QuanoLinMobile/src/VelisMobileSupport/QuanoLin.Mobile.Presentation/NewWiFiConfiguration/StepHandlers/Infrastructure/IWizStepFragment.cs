using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    // Generic version of the same interface
    public interface IWizStepFragment<TModel>: IWizStepFragment, IUIBindingListHolder where TModel : WizStepModel
    {
        TModel Model { get; set; }
    }

    
}
