namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// A command of a <see cref="VwModel"/>, executed by the UI with its arguments (a value, a confirmation, a cancellation token...).
    /// </summary>
    public interface IMvvmCommand : IMvvmCommandBase
    {
        string Name { get; }

        void Execute(params object[] args);
    }
}
