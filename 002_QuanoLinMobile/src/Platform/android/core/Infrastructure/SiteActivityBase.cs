/*
 * An Android activity base that binds four location spinners (country, admin1, admin2, city) and
 * an address field to an injected site view model. Each spinner is paired with a SpinnerBinding
 * that reads the view model's "<Property>" and "<Property>List" properties, and with a one-item
 * prompt adapter shown when there is nothing else to display. Touching a spinner whose list is not
 * yet loaded runs the matching fill command behind a wait dialog, then reopens the spinner. View
 * model change notifications are received only between OnResume and OnPause; they rebuild adapters
 * and toggle visibility. Subclasses call _Initialize after their layout is in place, and can then
 * use _Validate and _TryExecute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Widget;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Presentation.Site;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Expressions;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Reflection;

namespace QuanoLin.Mobile.Infrastructure
{
    public class SiteActivityBase : FragmentActivityBase
    {
        /// <summary>
        /// Reaches a view model property by name. The view model must expose both the named
        /// property and a sibling named with a "List" suffix, e.g. "Country" and "CountryList". The
        /// constructor's assertions fail when either one is missing.
        /// </summary>
        public class SpinnerBinding
        {
            private readonly ISiteViewModel m_viewModel;
            /// <summary>
            /// The accessors take the view model as an untyped object, so one binding class serves
            /// every spinner regardless of the property's declared type.
            /// </summary>
            private readonly Func<Object, Object> m_listGetter;
            private readonly Func<Object, Object> m_getter;
            private readonly Action<Object, Object> m_setter;
            private readonly String m_boundProperty;

            public SpinnerBinding(ISiteViewModel viewModel, String boundProperty)
            {
                Check.That<PreCondition>().WithId("151028091026").IsNotNull(viewModel).WithId("151028091039").IsNotNullOrEmpty(boundProperty);

                m_viewModel = viewModel;
                m_boundProperty = boundProperty;

                var viewModelType = viewModel.GetType();

                // Found by naming convention: for boundProperty "Admin1" the list property must be
                // "Admin1List".
                PropertyInfo listPropertyInfo = viewModelType.GetProperty(boundProperty + "List");
                Check.That<Assertion>().WithId("151028091112").IsNotNull(listPropertyInfo);
                m_listGetter = viewModelType.CompilePropertyGetter(listPropertyInfo);

                var propertyInfo = viewModelType.GetProperty(boundProperty);
                Check.That<Assertion>().WithId("151028091129").IsNotNull(propertyInfo);

                m_getter = viewModelType.CompilePropertyGetter(propertyInfo);
                m_setter = viewModelType.CompilePropertySetter(propertyInfo);
            }

            public IList DataSource
            {
                // A null list means the choices have not been loaded yet. Both the touch handler
                // and _UpdateSpinner branch on that.
                get { return (IList)m_listGetter(m_viewModel); }
            }

            public IGeonameItem BoundItem
            {
                get { return (IGeonameItem)m_getter(m_viewModel); }
                // Writes whatever the spinner selected straight into the view model property
                // through the compiled setter.
                set { m_setter(m_viewModel, value); }
            }

            public String BoundProperty
            {
                get { return m_boundProperty; }
            }
        }

        private Spinner m_countrySpinner;
        private Spinner m_admin1Spinner;
        private Spinner m_admin2Spinner;
        private Spinner m_citySpinner;
        private EditText m_addressEditText;

        /// <summary>
        /// Every member below reaches the view model instance through SiteViewModel._.
        /// </summary>
        public readonly Injectable<ISiteViewModel> SiteViewModel = new Injectable<ISiteViewModel>();
        /// <summary>
        /// Holds one prompt-only adapter per spinner. It is reused whenever the spinner has neither
        /// a list nor a selection to show.
        /// </summary>
        private readonly Dictionary<Spinner, ArrayAdapter> m_emptyAdapterMap = new Dictionary<Spinner, ArrayAdapter>();
        /// <summary>
        /// Lets _UpdateSpinner find a spinner's binding. Because entries are added with Add,
        /// binding the same spinner twice throws, so _Initialize must run only once per activity
        /// instance.
        /// </summary>
        private readonly Dictionary<Spinner, SpinnerBinding> m_bindingMap = new Dictionary<Spinner, SpinnerBinding>();

        private void _BindSpinner<TBoundItem>(Spinner spinner, String prompt, eSiteCmdId fillCommand, Expression<Func<ISiteViewModel, TBoundItem>> expression)
            where TBoundItem : IGeonameItem
        {
            // The prompt string is the adapter's only item, so it appears as the spinner's
            // placeholder text.
            var emptyAdapter = new ArrayAdapter(context: this, resource: Resource.Layout.spinner_item, objects: (IList)new[] { prompt });
            emptyAdapter.SetDropDownViewResource(Resource.Layout.spinner_item);
            m_emptyAdapterMap.Add(spinner, emptyAdapter);

            // The lambda supplies the property name, e.g. x => x.City yields "City", which is then
            // used by reflection in SpinnerBinding.
            var boundProperty = SiteViewModel._.PropertyName(expression);
            var binding = new SpinnerBinding(SiteViewModel._, boundProperty);
            m_bindingMap.Add(spinner, binding);

            spinner.Adapter = emptyAdapter;

            // Every selection, whether made by the user or set programmatically, is pushed back
            // into the view model as the bound item.
            spinner.ItemSelected += (sender, args) =>
                {
                    var selectedItem = ((Spinner)sender).SelectedItem.UnwrapAs<IGeonameItem>();
                    binding.BoundItem = selectedItem;
                };

            // Tag serves as a loading flag: while it is set, further touches are swallowed so a
            // second fill cannot start. A loaded list lets the touch through to the normal
            // dropdown. Otherwise the fill command runs and, on success, PerformClick opens the
            // freshly filled spinner.
            spinner.Touch += async (sender, args) =>
            {
                if (spinner.Tag != null)
                    args.Handled = true;
                else if (binding.DataSource != null)
                    args.Handled = false;
                else
                {
                    spinner.Tag = "loading";
                    // Handled must be set before the await, because the async handler returns to
                    // the event source at its first await.
                    args.Handled = true;
                    var success = await _TryExecute(cmdId: fillCommand);
                    // Cleared whether or not the command succeeded, so a failed load can be
                    // retried with another touch.
                    spinner.Tag = null;
                    if (success)
                        spinner.PerformClick();
                }
            };
        }

        /// <summary>
        /// Chooses one of three adapters: the loaded list, a one-item list holding only the current
        /// selection, or the shared prompt adapter. The spinner must already have been registered
        /// by _BindSpinner, or the dictionary lookup throws.
        /// </summary>
        private void _UpdateSpinner(Spinner spinner)
        {
            var binding = m_bindingMap[spinner];
            var selectedItem = binding.BoundItem;
            var dataSource = binding.DataSource;

            ArrayAdapter adapter;
            if (dataSource != null)
            {
                adapter = new ArrayAdapter(context: this, resource: Resource.Layout.spinner_item, objects: dataSource);
                spinner.Adapter = adapter;

                // Defaults to the first entry. IndexOf returns -1 when the selection is not in the
                // list, and the idx > 0 test maps both that case and position 0 to index 0, e.g. a
                // selection found at position 3 selects 3.
                int index = 0;
                if (selectedItem != null)
                {
                    int idx = dataSource.IndexOf(selectedItem);
                    if (idx > 0)
                        index = idx;
                }

                adapter.NotifyDataSetChanged();
                spinner.SetSelection(index);
            }
            else if (selectedItem != null)
            {
                // With no loaded list, the stored selection (such as one seeded by _Initialize
                // from a plant) is shown by itself, without running the fill command.
                dataSource = new[] { selectedItem };
                adapter = new ArrayAdapter(context: this, resource: Resource.Layout.spinner_item, objects: dataSource);
                spinner.Adapter = adapter;
                adapter.NotifyDataSetChanged();
            }
            else
            {
                adapter = m_emptyAdapterMap[spinner];
                spinner.Adapter = adapter;
                adapter.NotifyDataSetChanged();
            }
        }

        private void _FillAddress(Location location)
        {
            // A null location leaves the address field unchanged.
            if (location == null)
                return;

            var addressEditText = FindViewById<EditText>(Resource.Id.site_address_editText);
            addressEditText.Text = location.Address;
        }

        private void _FillNickname(Plant plant)
        {
            if (plant == null)
                return;

            var nicknameEditText = FindViewById<EditText>(Resource.Id.site_nickname_editText);
            // Only a null Name falls back to the gateway id; an empty Name is shown as empty.
            nicknameEditText.Text = plant.Name ?? plant.GatewayId;
        }

        /// <summary>
        /// Must run after the layout is set, since every view here is looked up with FindViewById.
        /// Without a plant the spinners start on their prompts; with one, the view model is seeded
        /// from the plant's stored location.
        /// </summary>
        protected void _Initialize(Plant plant = null)
        {
            // Hide admin3 and geonameId spinners.
            FindViewById<Spinner>(Resource.Id.site_admin3_spinner).Visibility = Android.Views.ViewStates.Gone;
            FindViewById<Spinner>(Resource.Id.site_geonameId_spinner).Visibility = Android.Views.ViewStates.Gone;

            // Initialize country, admin1, admin2 and city spinners.
            m_countrySpinner = FindViewById<Spinner>(Resource.Id.site_country_spinner);
            m_admin1Spinner = FindViewById<Spinner>(Resource.Id.site_admin1_spinner);
            m_admin2Spinner = FindViewById<Spinner>(Resource.Id.site_admin2_spinner);
            m_citySpinner = FindViewById<Spinner>(Resource.Id.site_city_spinner);
            m_addressEditText = FindViewById<EditText>(Resource.Id.site_address_editText);

            // Copies the field into the view model on every edit. The reverse direction is handled
            // at the end of the property-changed handler.
            m_addressEditText.TextChanged += (sender, args) => SiteViewModel._.Address = m_addressEditText.Text;

            _BindSpinner(spinner: m_countrySpinner, prompt: Resources.GetString(Resource.String.sn_prompt_country), fillCommand: eSiteCmdId.GetCountryList, expression: x => x.Country);
            _BindSpinner(spinner: m_admin1Spinner, prompt: Resources.GetString(Resource.String.sn_prompt_stateProvince), fillCommand: eSiteCmdId.GetAdmin1List, expression: x => x.Admin1);
            _BindSpinner(spinner: m_admin2Spinner, prompt: Resources.GetString(Resource.String.sn_prompt_county), fillCommand: eSiteCmdId.GetAdmin2List, expression: x => x.Admin2);
            _BindSpinner(spinner: m_citySpinner, prompt: Resources.GetString(Resource.String.sn_prompt_locality), fillCommand: eSiteCmdId.GetCityList, expression: x => x.City);

            if (plant != null)
            {
                // plant.Location is dereferenced below before _FillAddress checks it for null, so
                // a plant passed in here needs a location.
                var location = plant.Location;

                var cityEnabled = location.IsEnteringCityEnabled();
                var addressEnabled = location.IsEnteringAddressEnabled();

                // The country code is passed as both of the first two arguments. The city and
                // address flags come from the location's own checks.
                SiteViewModel._.Country = new CountryItem(location.CountryCode, location.CountryCode, cityEnabled, addressEnabled);
                // Admin1 is marked as having children only when a positive Admin2Id is stored.
                SiteViewModel._.Admin1 = new GeonameItem(id: location.Admin1Id, name: location.Admin1Name, hasChildren: location.Admin2Id > 0);
                SiteViewModel._.Admin2 = new GeonameItem(id: location.Admin2Id, name: location.Admin2Name, hasChildren: false);
                SiteViewModel._.City = new GeonameItem(id: location.CityId, name: location.CityName, hasChildren: false);

                _FillAddress(location: location);
                _FillNickname(plant: plant);
            }
        }

        /// <summary>
        /// Checks the nickname first, then the view model. At most one message is shown, and the
        /// method returns false for any failure. A validation result not listed in the switch
        /// throws.
        /// </summary>
        protected Boolean _Validate()
        {
            var nicknameEditText = FindViewById<EditText>(Resource.Id.site_nickname_editText);

            if (nicknameEditText.Text.Trim().IsNullOrBlank())
            {
                MessageBox.ShowInfo(this, Resources.GetString(Resource.String.sn_msg_nicknameRequired));
                return false;
            }

            eSiteViewModelValidationResult validationResult = SiteViewModel._.Validate();
            Boolean succeded = false;
            switch (validationResult)
            {
                case eSiteViewModelValidationResult.Success:
                    succeded = true;
                    break;
                case eSiteViewModelValidationResult.NullCountry:
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.sn_msg_nullCountry));
                    break;
                case eSiteViewModelValidationResult.NullAdmin1:
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.sn_msg_nullAdmin1));
                    break;
                case eSiteViewModelValidationResult.NullAdmin2:
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.sn_msg_nullAdmin2));
                    break;
                case eSiteViewModelValidationResult.NullCity:
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.sn_msg_nullCity));
                    break;
                case eSiteViewModelValidationResult.NullAddress:
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.sn_msg_nullAddress));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return succeded;
        }

        /// <summary>
        /// Runs a view model command behind a wait dialog and reports the outcome as a Boolean. It
        /// returns true only when the command's result reports Success. Every exception is caught
        /// and turned into a message, so callers such as the touch handler get false instead of an
        /// exception. Disposing the wait dialog in the using block closes it on every path.
        /// </summary>
        protected async Task<Boolean> _TryExecute(eSiteCmdId cmdId)
        {
            var command = SiteViewModel._.Commands[cmdId];
            var tokenSource = new CancellationTokenSource();
            // The token source is handed to the wait dialog and its token to the command. A
            // resulting TaskCanceledException shows the "canceled" message rather than an error.
            using (MessageBox.ShowWait(this, tokenSource, null))
            {
                try
                {
                    IResultInfo<Null> result = await command.Execute(cancellationToken: tokenSource.Token);

                    if (!result.Success)
                        MessageBox.ShowInfo(this, Resources.GetString(Resource.String.shs_msg_internalError));

                    return result.Success;
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.shs_msg_noInternetAccess));
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.shs_msg_canceled));
                }
                catch (Exception exception)
                {
                    exception.Manage();
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.shs_msg_internalError));
                }
            }

            return false;
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Mirrors the subscription in OnResume, so the handler is attached only while the
            // activity is resumed and never twice.
            SiteViewModel._.PropertyChanged -= _Handle_SiteViewModel_PropertyChanged;
        }

        protected override void OnResume()
        {
            base.OnResume();

            SiteViewModel._.PropertyChanged += _Handle_SiteViewModel_PropertyChanged;

            // Refresh runs after subscribing, so any notifications it raises reach the handler and
            // repaint the views.
            SiteViewModel._.Refresh();
        }

        /// <summary>
        /// Maps each changed property to the view that shows it. For example, "Admin1List" rebuilds
        /// only the admin1 spinner. A null property name updates everything, which calls
        /// _UpdateSpinner twice per spinner. The sender is cast to the concrete SiteViewModel
        /// class, so any other ISiteViewModel implementation raising this event would fail the
        /// cast.
        /// </summary>
        private void _Handle_SiteViewModel_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            var viewModel = (QuanoLin.Mobile.Presentation.Site.SiteViewModel)sender;

            if (viewModel.PropertyName(x => x.Country) == e.PropertyName || e.PropertyName == null)
                _UpdateSpinner(m_countrySpinner);

            if (viewModel.PropertyName(x => x.Admin1) == e.PropertyName || e.PropertyName == null)
                _UpdateSpinner(m_admin1Spinner);

            if (viewModel.PropertyName(x => x.Admin2) == e.PropertyName || e.PropertyName == null)
                _UpdateSpinner(m_admin2Spinner);

            if (viewModel.PropertyName(x => x.City) == e.PropertyName || e.PropertyName == null)
                _UpdateSpinner(m_citySpinner);

            if (viewModel.PropertyName(x => x.CountryList) == e.PropertyName ||
                    e.PropertyName == null)
                _UpdateSpinner(m_countrySpinner);

            if (viewModel.PropertyName(x => x.Admin1List) == e.PropertyName ||
                    e.PropertyName == null)
                _UpdateSpinner(m_admin1Spinner);

            if (viewModel.PropertyName(x => x.Admin2List) == e.PropertyName ||
                    e.PropertyName == null)
                _UpdateSpinner(m_admin2Spinner);

            if (viewModel.PropertyName(x => x.CityList) == e.PropertyName ||
                    e.PropertyName == null)
                _UpdateSpinner(m_citySpinner);

            if (viewModel.PropertyName(x => x.CountryVisible) == e.PropertyName || e.PropertyName == null)
            {
                m_countrySpinner.Visibility = viewModel.CountryVisible
                        ? Android.Views.ViewStates.Visible
                        : Android.Views.ViewStates.Gone;
            }

            if (viewModel.PropertyName(x => x.Admin1Visible) == e.PropertyName || e.PropertyName == null)
            {
                m_admin1Spinner.Visibility = viewModel.Admin1Visible
                        ? Android.Views.ViewStates.Visible
                        : Android.Views.ViewStates.Gone;
            }

            if (viewModel.PropertyName(x => x.Admin2Visible) == e.PropertyName || e.PropertyName == null)
            {
                m_admin2Spinner.Visibility = viewModel.Admin2Visible
                        ? Android.Views.ViewStates.Visible
                        : Android.Views.ViewStates.Gone;
            }

            if (viewModel.PropertyName(x => x.CityVisible) == e.PropertyName || e.PropertyName == null)
            {
                m_citySpinner.Visibility = viewModel.CityVisible
                        ? Android.Views.ViewStates.Visible
                        : Android.Views.ViewStates.Gone;
            }

            if (viewModel.PropertyName(x => x.AddressVisible) == e.PropertyName || e.PropertyName == null)
            {
                m_addressEditText.Visibility = viewModel.AddressVisible
                        ? Android.Views.ViewStates.Visible
                        : Android.Views.ViewStates.Gone;
            }

            if (viewModel.PropertyName(x => x.Address) == e.PropertyName || e.PropertyName == null)
            {
                // The field is written only when the view model's address is null, turning it into
                // an empty string. Non-null addresses are never copied into the field here, which
                // leaves the user's typing untouched.
                String address = viewModel.Address ?? String.Empty;
                if (address != viewModel.Address)
                    m_addressEditText.Text = address;
            }
        }
    }
}
