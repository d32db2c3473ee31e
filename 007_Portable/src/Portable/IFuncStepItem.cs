/*
 * Contracts for a typed X/Y step point and a temperature-to-showers pair.
 */
namespace QuanoLin.Mobile.Entities
{
    public interface IFuncStepItem
    {
        eFuncStepType Type { get; set; }

        decimal X { get; set; }

        decimal Y { get; set; }
    }

    public interface ITemperatureVsShowersItem
    {
        decimal Temperature { get; }

        int Showers { get; }
    }
}
