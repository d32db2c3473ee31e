/*
 * Site selection over four geographic levels: country, admin1, admin2 and city each have a
 * settable selection, an option list and a visibility flag, followed by a free-text address.
 * Country uses CountryItem, the other levels GeonameItem. It raises PropertyChanged as an
 * INotifyPropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace QuanoLin.Mobile.Presentation.Site
{
    public interface ISiteViewModel : IViewModel<eSiteCmdId>, IViewModel, INotifyPropertyChanged
	{
        CountryItem Country { get; set; }

        IList<CountryItem> CountryList { get; }
        
        bool CountryVisible { get; }

        GeonameItem Admin1 { get; set; }
        
        IList<GeonameItem> Admin1List { get; }

        bool Admin1Visible { get; }
        
        GeonameItem Admin2 { get; set; }
        
        IList<GeonameItem> Admin2List { get; }

        bool Admin2Visible { get; }
        
        GeonameItem City { get; set; }
        
        IList<GeonameItem> CityList { get; }

        bool CityVisible { get; }
	    
        string Address { get; set; }

        bool AddressVisible { get; }

        /// <summary>
        /// Read-only gates for entering a city and an address, separate from the visibility flags.
        /// </summary>
        bool EnteringCityEnabled { get;  }
        
        bool EnteringAddressEnabled { get;  }

        /// <summary>
        /// Returns Ok or the eSiteViewModelValidationResult naming a mandatory field.
        /// </summary>
        eSiteViewModelValidationResult Validate();
	}
}
