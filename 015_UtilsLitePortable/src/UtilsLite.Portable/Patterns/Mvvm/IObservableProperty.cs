using System;

namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// A property of a <see cref="VwModel"/> that notifies its changes.
    /// </summary>
    public interface IObservableProperty
    {
        event EventHandler Changed;

        object Value { get; set; }

        SettableOnce<string> Name { get; }

        SettableOnce<VwModel> ViewModel { get; }
    }
}
