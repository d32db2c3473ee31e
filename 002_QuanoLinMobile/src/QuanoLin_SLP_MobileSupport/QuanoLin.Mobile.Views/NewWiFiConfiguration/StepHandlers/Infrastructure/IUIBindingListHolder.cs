/*
 * Exposes a single UI binding list so callers can reach an implementer's bindings.
 */
using Android.Net.Wifi;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
    public interface IUIBindingListHolder
    {
        IUIBindingList UIBindingList { get; }
    }
}
