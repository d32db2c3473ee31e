/*
 * Returns a Dictionary mapping eCurrency values to display text.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Presentation.Reports
{
    public interface ICurrencyTextProvider
	{
        Dictionary<eCurrency, string> GetMap();
	}
}
