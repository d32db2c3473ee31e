/*
 * Builds a lookup from currency enum members to their localized display names, read from the given
 * context's string resources, and hands that dictionary to callers through GetMap.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Presentation.Reports;
using UtilsLite;
using Android.Content;


namespace QuanoLin.Mobile.Infrastructure
{    
    public class CurrencyTextProvider : ICurrencyTextProvider
    {
        private readonly Context m_context;

        public CurrencyTextProvider(Context context)
        {
            // All texts are resolved once here, so the map keeps the language that was active when
            // this instance was built.
            m_context = context;

            // Dictionary.Add throws on a duplicate key, so each enum member may appear only once
            // in this list. A member left out simply has no entry in the map.
            currencyMap.Add(eCurrency.Euro, m_context.Resources.GetText(Resource.String.TxtEuro));
            currencyMap.Add(eCurrency.Zloty, m_context.Resources.GetText(Resource.String.TxtZloty));
            currencyMap.Add(eCurrency.Korona, m_context.Resources.GetText(Resource.String.TxtKorona));
            currencyMap.Add(eCurrency.Forint, m_context.Resources.GetText(Resource.String.TxtForint));
            currencyMap.Add(eCurrency.Kuna, m_context.Resources.GetText(Resource.String.TxtKuna));
            currencyMap.Add(eCurrency.Lev, m_context.Resources.GetText(Resource.String.TxtLev));
            currencyMap.Add(eCurrency.Dinar, m_context.Resources.GetText(Resource.String.TxtDinar));

            currencyMap.Add(eCurrency.Africa, m_context.Resources.GetText(Resource.String.TxtAfrica));
            currencyMap.Add(eCurrency.Asia, m_context.Resources.GetText(Resource.String.TxtAsia));
            currencyMap.Add(eCurrency.Imp, m_context.Resources.GetText(Resource.String.TxtImp));
            currencyMap.Add(eCurrency.USEuro, m_context.Resources.GetText(Resource.String.TxtUSEuro));
            currencyMap.Add(eCurrency.Euro5, m_context.Resources.GetText(Resource.String.TxtEuro5));
            currencyMap.Add(eCurrency.Euro10, m_context.Resources.GetText(Resource.String.TxtEuro10));
            currencyMap.Add(eCurrency.Euro15, m_context.Resources.GetText(Resource.String.TxtEuro15));
            currencyMap.Add(eCurrency.UKPound, m_context.Resources.GetText(Resource.String.TxtUKPound));
            currencyMap.Add(eCurrency.Rouble, m_context.Resources.GetText(Resource.String.TxtRouble));
            currencyMap.Add(eCurrency.Euro20, m_context.Resources.GetText(Resource.String.TxtEuro20));
            currencyMap.Add(eCurrency.Euro25, m_context.Resources.GetText(Resource.String.TxtEuro25));
            currencyMap.Add(eCurrency.Euro30, m_context.Resources.GetText(Resource.String.TxtEuro30));
            currencyMap.Add(eCurrency.Leu, m_context.Resources.GetText(Resource.String.TxtLeu));
        }
        /// <summary>
        /// This returns the internal dictionary itself, not a copy, so a change made by one caller
        /// is seen by every later caller of the same instance.
        /// </summary>
        public Dictionary<eCurrency, string> GetMap()
        {
            return currencyMap;
        }
        /// <summary>
        /// The dictionary is presized to the number of eCurrency values. Field initializers run
        /// before the constructor body, so the map exists when the Add calls run.
        /// </summary>
        readonly Dictionary<eCurrency, string> currencyMap = new Dictionary<eCurrency, string>(EnumHelper<eCurrency>.Values.Count);
    }
}
