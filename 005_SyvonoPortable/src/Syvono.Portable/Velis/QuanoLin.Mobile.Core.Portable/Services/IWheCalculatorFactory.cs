/*
 * Declares creating a water heater calculator for a given gateway id.
 */
namespace QuanoLin.Mobile.Core.Services
{
  public interface IWheCalculatorFactory
  {
    IWheCalculator Create(string gatewayId);
  }
}
