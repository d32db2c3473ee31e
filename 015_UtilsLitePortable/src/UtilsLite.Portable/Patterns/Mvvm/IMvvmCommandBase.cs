namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// A command of a <see cref="VwModel"/>, whose <see cref="Enabled"/> state is computed by <see cref="Evaluate"/>.
    /// </summary>
    public interface IMvvmCommandBase
    {
        ObservableProperty<bool> Enabled { get; }

        void Evaluate();
    }
}
