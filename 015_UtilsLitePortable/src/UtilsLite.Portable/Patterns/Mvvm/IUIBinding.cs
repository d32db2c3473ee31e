namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// Binds a property of a <see cref="VwModel"/> to a UI element.
    /// </summary>
    public interface IUIBinding
    {
        string PropertyName { get; }

        void ToUIElement();

        void ToModelProperty();
    }
}
