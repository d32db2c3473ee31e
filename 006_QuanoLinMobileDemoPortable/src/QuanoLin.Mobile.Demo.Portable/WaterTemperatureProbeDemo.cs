/*
 * Carries one settable decimal value and has no other behaviour.
 */
namespace QuanoLin.Mobile.Demo
{
    public class WaterTemperatureProbeDemo
    {
        public decimal Value { get; set; }
    }
}
