namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// Something that can notify its current value again, though it did not change.
    /// </summary>
    public interface IPulsable
    {
        void Pulse();
    }
}
