namespace BrineNex.Common.Communications.Models
{
    /// <summary>
    /// A change the app asks for: the new value and the value it replaces, so that the cloud can tell a stale request.
    /// </summary>
    public class ChangeValueDTO<T>
    {
        public T NewValue { get; set; }

        public T OldValue { get; set; }

        public ChangeValueDTO<T> WithNewValue(T newValue)
        {
            NewValue = newValue;
            return this;
        }

        public ChangeValueDTO<T> WithOldValue(T oldValue)
        {
            OldValue = oldValue;
            return this;
        }
    }
}
