namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// The bindings between a <see cref="VwModel"/> and its UI.
    /// </summary>
    public interface IUIBindingList
    {
        VwModel Model { get; }

        void RefreshUI();

        void PropagateModelChangesToUI(VwModel source, string propertyName);

        void PropagateUIChangesToModel();
    }
}
