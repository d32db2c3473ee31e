/*
 * Supplies the error and validation messages of the currency and electric-cost settings from the
 * string resources of the context given at construction. Each property reads its resource again on
 * every access instead of caching it.
 */
using BrineNex.Mobile.Presentation.Reports;

namespace QuanoLin.Mobile.Infrastructure
{
    public class CurrencySettingsTextProvider : ICurrencySettingsTextProvider
    {
        private readonly Android.Content.Context m_context;

        public CurrencySettingsTextProvider(Android.Content.Context context)
        {
            m_context = context;
        }

        public string ServerError => m_context.Resources.GetText(Resource.String.MsgErrServerError);

        public string InternetUnreachableError => m_context.Resources.GetText(Resource.String.MsgErrInternetUnreachable);

        public string OperationAborted => m_context.Resources.GetText(Resource.String.MsgAborted);
        public string ElectricCostMustBeFilled => m_context.Resources.GetText(Resource.String.MsgElectricCostMustBeFilled);

        public string ElectricCostMustBeADecimalNumber => m_context.Resources.GetText(Resource.String.MsgElectricCostMustBeADecimalNumber);

        public string ElectricCostMustBeAPositiveNumber => m_context.Resources.GetText(Resource.String.MsgElectricCostMustBeAPositiveNumber);
    }
}
