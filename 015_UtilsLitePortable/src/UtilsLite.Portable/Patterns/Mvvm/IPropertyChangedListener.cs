namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// Receives the property changes of a <see cref="VwModel"/> (usually the UI that shows it).
    /// </summary>
    public interface IPropertyChangedListener
    {
        void OnPropertyChanged(VwModel sender, string propertyName);
    }
}
