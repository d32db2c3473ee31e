namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// An observable property that also carries its validation error and its dirty state.
    /// </summary>
    public interface IObservablePropertyEx
    {
        ObservableProperty<bool> Error { get; }

        ObservableProperty<string> ErrorText { get; }

        void Pulse();

        void ResetDirty(bool withoutPulse);

        void ResetError(bool withoutPulse);
    }
}
