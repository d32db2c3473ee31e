/*
 * Declares read-only texts for a currency settings screen: server and connection failures, an
 * aborted operation, and three electric cost input checks (filled, decimal, positive).
 */
namespace BrineNex.Mobile.Presentation.Reports
{
    public interface ICurrencySettingsTextProvider
    {
        string ServerError { get; }
        string InternetUnreachableError { get; }
        string OperationAborted { get; }
        string ElectricCostMustBeFilled { get; }
        string ElectricCostMustBeADecimalNumber { get; }
        string ElectricCostMustBeAPositiveNumber { get; }
    }
}
