/*
 * Step type stored as text; it has one value, 0, plus one alias.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eFuncStepType : byte
    {
        WheTemperatureVsShowers,
        TemperatureVsShowers = WheTemperatureVsShowers
    }
}
