/*
 * Holds a site's chain of choices (country, first-level division, second-level division, city,
 * address) and fills each choice list through a command that loads it asynchronously. Countries
 * come from the cached country list; the division and city lists come from the geoname proxy, each
 * keyed by the choice one level up. Choosing a different item at one level clears every list and
 * choice below it and raises change notifications, so bound screens re-read both values and
 * visibility flags. Visibility of each level follows from the country's flags and whether the
 * chosen first-level division has children, and Validate walks the same chain top-down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Services;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Presentation.Site
{
    /// <summary>
    /// Where a plant stands (site and location screens): country, state/province, county, city and address,
    /// each list loaded from the geonames service by its command when the user opens it.
    /// </summary>
    public class SiteViewModel : ViewModelBase<eSiteCmdId>, ISiteViewModel
    {
        private CountryItem m_country;
        private IList<CountryItem> m_countryList;
        private GeonameItem m_admin1;
        private IList<GeonameItem> m_admin1List;
        private GeonameItem m_admin2;
        private IList<GeonameItem> m_admin2List;
        private GeonameItem m_city;
        private IList<GeonameItem> m_cityList;
        private string m_address;

        public readonly Injectable<IGeonameProxy> GeonameProxy = new Injectable<IGeonameProxy>();
        public readonly Injectable<CountryCache> CountryCache = new Injectable<CountryCache>();

        public event PropertyChangedEventHandler PropertyChanged;

        public SiteViewModel()
        {
            Commands.Register(new RelayCommand<eSiteCmdId>(eSiteCmdId.GetCountryList, _GetCountryList));
            // The can-execute predicates match what each loader dereferences without a null check:
            // m_country for first-level divisions, m_admin1 for second-level ones, and either
            // division for cities. Countries need no earlier choice.
            Commands.Register(new RelayCommand<eSiteCmdId>(eSiteCmdId.GetAdmin1List, _GetAdmin1List, () => m_country != null));
            Commands.Register(new RelayCommand<eSiteCmdId>(eSiteCmdId.GetAdmin2List, _GetAdmin2List, () => m_admin1 != null));
            Commands.Register(new RelayCommand<eSiteCmdId>(eSiteCmdId.GetCityList, _GetCityList, () => (m_admin2 ?? m_admin1) != null));
        }

        #region Commands

        private async Task<IResultInfo<Null>> _GetCountryList(CancellationToken cancellationToken, object[] args)
        {
            var countries = await CountryCache._.Countries(cancellationToken);

            // Each CountryItem carries the country's EnteringCityEnabled and
            // EnteringAddressEnabled flags, which later drive CityVisible and AddressVisible.
            CountryList = countries.Select(x => new CountryItem(x.Code, x.DisplayName, x.EnteringCityEnabled, x.EnteringAddressEnabled)).ToList();
            return ResultInfo.Success();
        }

        private async Task<IResultInfo<Null>> _GetAdmin1List(CancellationToken cancellationToken, object[] args)
        {
            // The request uses the caller's auth token and the system culture, so names come back
            // in the device language.
            var result = await GeonameProxy._.Admin1Divisions(AppState._.AuthToken, m_country.Code, AppEnvironment._.SystemCulture, cancellationToken);
            if (!result.Success)
            {
                // On failure the existing list is left as it was. If a parent change had set it to
                // null, it stays null.
                return ResultInfo.Failure();
            }

            Admin1List = _ToItems(result.Result);
            return ResultInfo.Success();
        }

        private async Task<IResultInfo<Null>> _GetAdmin2List(CancellationToken cancellationToken, object[] args)
        {
            var result = await GeonameProxy._.ChildDivisions(AppState._.AuthToken, m_admin1.Id, AppEnvironment._.SystemCulture, cancellationToken);
            if (!result.Success)
            {
                return ResultInfo.Failure();
            }

            Admin2List = _ToItems(result.Result);
            return ResultInfo.Success();
        }

        private async Task<IResultInfo<Null>> _GetCityList(CancellationToken cancellationToken, object[] args)
        {
            // Cities hang under the second-level division when one is chosen, else directly under
            // the first. For example, a first-level division without children leaves m_admin2
            // null, so its own Id is sent.
            var parent = m_admin2 ?? m_admin1;
            var result = await GeonameProxy._.DescendantCities(AppState._.AuthToken, parent.Id, AppEnvironment._.SystemCulture, cancellationToken);
            if (!result.Success)
            {
                return ResultInfo.Failure();
            }

            CityList = _ToItems(result.Result);
            return ResultInfo.Success();
        }

        private static IList<GeonameItem> _ToItems(GeonameListDTO list)
        {
            // A null DTO makes list?.Items null too, so both a missing DTO and missing items go to
            // EmptyIfNull. A loaded list is then empty rather than null, unlike a list cleared by
            // a parent change.
            return (list?.Items).EmptyIfNull().Select(x => new GeonameItem(x.Id, x.Name, x.HasChildren)).ToList();
        }

        #endregion

        #region Internal

        private void _NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void _NotifyVisibility()
        {
            _NotifyPropertyChanged(nameof(Admin1Visible));
            _NotifyPropertyChanged(nameof(Admin2Visible));
            _NotifyPropertyChanged(nameof(CityVisible));
            _NotifyPropertyChanged(nameof(AddressVisible));
        }

        private static bool _IsNull(GeonameItem item)
        {
            // An item with UndefinedId counts as no choice, the same as null. This lets a
            // placeholder entry sit in a list without passing validation.
            return item == null || item.Id == GeonameItem.UndefinedId;
        }

        #endregion

        #region ViewModelBase<eSiteCmdId>

        public override void Refresh()
        {
            // A null property name tells INotifyPropertyChanged listeners that every property may
            // have changed.
            _NotifyPropertyChanged(null);
        }

        #endregion

        #region ISiteViewModel

        public CountryItem Country
        {
            get { return m_country; }
            set
            {
                // Assigning the very same instance sends no notification and clears nothing.
                if (ReferenceEquals(m_country, value))
                {
                    return;
                }

                // the same item again (e.g. from a fresh list) replaces the shown one but keeps what lies below
                var changed = !Equals(m_country, value);

                m_country = value;
                _NotifyPropertyChanged(nameof(Country));

                if (!changed)
                {
                    return;
                }

                // the divisions below belong to the former country
                Admin1List = null;
                // Going through the Admin1 setter cascades further, clearing Admin2List, Admin2,
                // CityList and City. If Admin1 is already null, that setter returns at its
                // reference check and touches nothing below.
                Admin1 = null;
                _NotifyVisibility();
            }
        }

        public IList<CountryItem> CountryList
        {
            get { return m_countryList; }
            private set
            {
                m_countryList = value;
                _NotifyPropertyChanged(nameof(CountryList));
            }
        }

        public bool CountryVisible
        {
            get { return true; }
        }

        public GeonameItem Admin1
        {
            get { return m_admin1; }
            set
            {
                if (ReferenceEquals(m_admin1, value))
                {
                    return;
                }

                // the same item again (e.g. from a fresh list) replaces the shown one but keeps what lies below
                var changed = !Equals(m_admin1, value);

                m_admin1 = value;
                _NotifyPropertyChanged(nameof(Admin1));

                if (!changed)
                {
                    return;
                }

                // The second-level list, its choice and the city list and choice all depend on
                // this division. Cities are cleared here too because they may have been loaded
                // straight under the first-level division.
                Admin2List = null;
                Admin2 = null;
                CityList = null;
                City = null;
                _NotifyVisibility();
            }
        }

        public IList<GeonameItem> Admin1List
        {
            get { return m_admin1List; }
            private set
            {
                m_admin1List = value;
                _NotifyPropertyChanged(nameof(Admin1List));
            }
        }

        public bool Admin1Visible
        {
            get { return m_country != null; }
        }

        public GeonameItem Admin2
        {
            get { return m_admin2; }
            set
            {
                if (ReferenceEquals(m_admin2, value))
                {
                    return;
                }

                // the same item again (e.g. from a fresh list) replaces the shown one but keeps what lies below
                var changed = !Equals(m_admin2, value);

                m_admin2 = value;
                _NotifyPropertyChanged(nameof(Admin2));

                if (!changed)
                {
                    return;
                }

                // No visibility notice is raised here because no visibility flag reads m_admin2.
                CityList = null;
                City = null;
            }
        }

        public IList<GeonameItem> Admin2List
        {
            get { return m_admin2List; }
            private set
            {
                m_admin2List = value;
                _NotifyPropertyChanged(nameof(Admin2List));
            }
        }

        public bool Admin2Visible
        {
            // Second-level divisions are offered only when the chosen first-level division reports
            // children. Otherwise cities load under it directly.
            get { return m_admin1 != null && m_admin1.HasChildren; }
        }

        public GeonameItem City
        {
            get { return m_city; }
            set
            {
                if (Equals(m_city, value))
                {
                    return;
                }

                m_city = value;
                _NotifyPropertyChanged(nameof(City));
            }
        }

        public IList<GeonameItem> CityList
        {
            get { return m_cityList; }
            private set
            {
                m_cityList = value;
                _NotifyPropertyChanged(nameof(CityList));
            }
        }

        public bool CityVisible
        {
            // A city needs both a first-level division to load under and a country that lets one
            // be entered.
            get { return m_admin1 != null && EnteringCityEnabled; }
        }

        public string Address
        {
            get { return m_address; }
            set
            {
                if (m_address == value)
                {
                    return;
                }

                m_address = value;
                _NotifyPropertyChanged(nameof(Address));
            }
        }

        public bool AddressVisible
        {
            get { return EnteringAddressEnabled; }
        }

        public bool EnteringCityEnabled
        {
            get { return m_country != null && m_country.EnteringCityEnabled; }
        }

        public bool EnteringAddressEnabled
        {
            get { return m_country != null && m_country.EnteringAddressEnabled; }
        }

        public eSiteViewModelValidationResult Validate()
        {
            // Checks run top-down and the first missing choice is returned, so the caller learns
            // of one gap at a time.
            if (m_country == null)
            {
                return eSiteViewModelValidationResult.NullCountry;
            }

            if (_IsNull(m_admin1))
            {
                return eSiteViewModelValidationResult.NullAdmin1;
            }

            // A level that is not shown is not required. With a first-level division whose
            // HasChildren is false, a null Admin2 still passes.
            if (Admin2Visible && _IsNull(m_admin2))
            {
                return eSiteViewModelValidationResult.NullAdmin2;
            }

            // For a country whose EnteringCityEnabled is false, CityVisible is false and no city
            // is needed.
            if (CityVisible && _IsNull(m_city))
            {
                return eSiteViewModelValidationResult.NullCity;
            }

            // Address is required only when the country enables it.
            if (AddressVisible && m_address.IsNullOrBlank(true))
            {
                return eSiteViewModelValidationResult.NullAddress;
            }

            return eSiteViewModelValidationResult.Success;
        }

        #endregion
    }
}
