/*
 * Maps two-letter country codes to currencies and currencies to display symbols, with both tables
 * filled once by the static constructor before any public method runs. Lookups read the shared
 * dictionaries without changing them, so every answer depends on the registration calls below.
 * GetDefaultCurrency picks the first currency registered for a country, GetCurrencySymbol reads
 * the symbol table, and Decimals gives the number of decimal places.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Mobile.Entities;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Core.Infrastructure
{
    /// <summary>
    /// Helper class for operations with the <see cref="eCurrency"/> enum
    /// </summary>
    public static class CurrencyHelper
    {
        #region private fields&constants********************************************************
        /// <summary>
        /// Country code in upper case to its currencies in registration order; the first entry is
        /// the default.
        /// </summary>
        private static readonly Dictionary<string, List<eCurrency>> ms_currencyByCountryMap = new Dictionary<string, List<eCurrency>>();
        /// <summary>
        /// One symbol per currency; several currencies share "$", so a symbol does not identify a
        /// currency.
        /// </summary>
        private static readonly Dictionary<eCurrency, string> ms_currencySymbolMap = new Dictionary<eCurrency, string>();
        #endregion

        #region constructor*********************************************************************
        static CurrencyHelper()
        {
            _AddToMap("AR", eCurrency.ARS);
            _AddToMap("AT", eCurrency.EUR);
            _AddToMap("BY", eCurrency.BYN);
            _AddToMap("BE", eCurrency.EUR);
            _AddToMap("CN", eCurrency.CNY);
            _AddToMap("HR", eCurrency.HRK);
            _AddToMap("CZ", eCurrency.CZK);
            _AddToMap("DK", eCurrency.DKK);
            _AddToMap("FR", eCurrency.EUR);
            _AddToMap("DE", eCurrency.EUR);
            _AddToMap("GR", eCurrency.EUR);
            _AddToMap("HK", eCurrency.HKD);
            _AddToMap("HU", eCurrency.HUF);
            _AddToMap("IR", eCurrency.IRR);
            _AddToMap("IE", eCurrency.EUR);
            _AddToMap("IT", eCurrency.EUR);
            _AddToMap("KZ", eCurrency.KZT);
            _AddToMap("LI", eCurrency.ChF);
            _AddToMap("LT", eCurrency.EUR);
            _AddToMap("MO", eCurrency.MOP);
            _AddToMap("NL", eCurrency.EUR);
            _AddToMap("PL", eCurrency.PLN);
            _AddToMap("PT", eCurrency.EUR);
            _AddToMap("RO", eCurrency.RON);
            _AddToMap("RU", eCurrency.RUB);
            _AddToMap("ES", eCurrency.EUR);
            _AddToMap("CH", eCurrency.ChF);
            _AddToMap("TR", eCurrency.TRY);
            _AddToMap("UA", eCurrency.UAH);
            // UA is registered twice, so its list is UAH then RUB, and UAH is the default for UA.
            _AddToMap("UA", eCurrency.RUB);
            _AddToMap("GB", eCurrency.GBP);
            _AddToMap("US", eCurrency.USD);

            // Every currency assigned to a country above also gets a symbol here, so no registered
            // currency lacks one.
            _AddToMap(eCurrency.ARS, "$");
            _AddToMap(eCurrency.EUR, "€");
            _AddToMap(eCurrency.BYN, "Br");
            _AddToMap(eCurrency.CNY, "¥");
            _AddToMap(eCurrency.HRK, "kn");
            _AddToMap(eCurrency.CZK, "Kč");
            _AddToMap(eCurrency.DKK, "kr");
            _AddToMap(eCurrency.HKD, "$");
            _AddToMap(eCurrency.HUF, "Ft");
            _AddToMap(eCurrency.IRR, "﷼");
            _AddToMap(eCurrency.KZT, "₸");
            _AddToMap(eCurrency.ChF, "Fr");
            _AddToMap(eCurrency.MOP, "P");
            _AddToMap(eCurrency.PLN, "zł");
            _AddToMap(eCurrency.RON, "lei");
            _AddToMap(eCurrency.RUB, "₽");
            _AddToMap(eCurrency.TRY, "₺");
            _AddToMap(eCurrency.UAH, "₴");
            _AddToMap(eCurrency.GBP, "£");
            _AddToMap(eCurrency.USD, "$");
        }

        /// <summary>
        /// Appends to the country's list rather than replacing it, which lets one country hold
        /// several currencies.
        /// </summary>
        static void _AddToMap(string countryCode, eCurrency currency)
        {
            // Pre-conditions
            Check.That<PreCondition>().WithId("180130152130").IsNotNullOrEmpty(countryCode, true)
                                      .WithId("180130152138").IsTrue(countryCode.Length == 2);

            // Action
            countryCode = countryCode.ToUpper();

            ms_currencyByCountryMap.GetValueOrAdd(countryCode, () => new List<eCurrency>()).Add(currency);
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated currency, so each currency may be registered only
        /// once.
        /// </summary>
        static void _AddToMap(eCurrency currency, string currencySymbol)
        {
            // Pre-conditions
            Check.That<PreCondition>().WithId("180130153457").IsNotNullOrEmpty(currencySymbol);

            // Action
            ms_currencySymbolMap.Add(currency, currencySymbol);
        }

        #endregion

        #region methods*************************************************************************

        /// <summary>
        /// Returns the first currency registered for the country.
        /// </summary>
        public static eCurrency GetDefaultCurrency(string countryCode)
        {
            Check.That<PreCondition>().WithId("180130161731").IsNotNullOrEmpty(countryCode);

            // Upper-casing makes the lookup case-insensitive, so "ua" gives UAH; an unregistered
            // code makes the indexer throw KeyNotFoundException.
            return ms_currencyByCountryMap[countryCode.ToUpper()].First();
        }

        /// <summary>
        /// Returns "--" for values that EnumUtils reports as invalid, so the caller never gets
        /// null.
        /// </summary>
        public static string GetCurrencySymbol(eCurrency currency)
        {
            //---
            if (EnumUtils.IsInvalid(currency))
                return "--";

            // A valid currency with no registered symbol makes the indexer throw
            // KeyNotFoundException.
            return ms_currencySymbolMap[currency];
        }

        /// <summary>
        /// Every currency gets two decimal places, whatever value is passed in.
        /// </summary>
        public static int Decimals(eCurrency currency)
        {
            return 2;
        }

        #endregion
    }
}
