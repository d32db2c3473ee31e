namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// A view model that can ask its UI to show a message: <c>UserMessage.Show(text, icon, style)</c>.
    /// </summary>
    public abstract class VwModelWithMessage : VwModel
    {
        public ObservableProperty<UserMessage> UserMessage { get; protected set; }
    }
}
