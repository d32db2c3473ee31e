/*
 * Declares market checks keyed by gateway id.
 */
namespace QuanoLin.Mobile.Core.Services
{
  public interface IMarketService
  {
    bool IsIndiaMarket(string gatewayId);

    bool IsRussiaMarket(string gatewayId);
  }
}
