/*
 * Lets the user set the map location of the current gateway's plant, then saves it to the server
 * and the local database. OnCreate seeds a map fragment with the plant's cleaned address and a
 * marker. When the plant has GPS coordinates, the marker sits at them. Otherwise a camera frames
 * the login's country bounds and the marker sits at the bounds' marker point. The allowed-country
 * list starts from CountryHelper and is then replaced by the codes from the country cache. Saving
 * reads the fragment's state, validates it against that list and sends it through the plant proxy;
 * only after the server succeeds does it replace the plant's local location.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

using BrineNex.Common.Communications.Models;

using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using UtilsLite.Threading;

using QuanoLin.Mobile.Bridge.Droid;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core;
using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;

namespace QuanoLin.Mobile
{
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditGmapsLocationActivity : FragmentActivityBase
    {
        public readonly Injectable<IPlantProxy> PlantProxy = new Injectable<IPlantProxy>();
        public readonly Injectable<IDatabase> Database = new Injectable<IDatabase>();

        /// <summary>
        /// Because this is async void, the awaited country fetch at the end finishes after OnCreate
        /// has already returned, so the screen is usable before the allowed list is replaced.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.EditGmapsLocation);

            var login = Database._.Logins.TryGetMostRecent();

            // The login is needed below for its country bounds, so without one the activity
            // closes.
            if (login == null)
            {
                Finish();
                return;
            }

            if (AppState.CurrentGatewayId.IsNullOrBlank())
            {
                Logger.WriteWarning("App was killed by Android");
                Finish();
                return;
            }

            var plant = Database._.Plants.Get(GatewayId);

            MapsFragment.MapCircle marker;
            MapsFragment.CameraBounds camera = null;
            // When GPS coordinates are stored, the marker has radius 100 on the plant and camera
            // stays null. Otherwise camera is set from the login's country bounds and the
            // radius-100 marker goes at the bounds' marker point.
            if (LocationHelper.IsGpsCoordsDefined(plant.Location))
            {
                marker = new MapsFragment.MapCircle
                {
                    Latitude = plant.Location.Latitude,
                    Longitude = plant.Location.Longitude,
                    Radius = 100
                };
            }
            else
            {
                var countryBounds = login.CountryBounds;

                camera = new MapsFragment.CameraBounds
                {
                    NeLatitude = countryBounds.NeLatitude,
                    NeLongitude = countryBounds.NeLongitude,
                    SwLatitude = countryBounds.SwLatitude,
                    SwLongitude = countryBounds.SwLongitude
                };

                marker = new MapsFragment.MapCircle
                {
                    Latitude = countryBounds.MarkerLatitude,
                    Longitude = countryBounds.MarkerLongitude,
                    Radius = 100
                };
            }

            // The fragment is added only when MapLayout is empty. After a recreation Android
            // restores the existing fragment, and adding it again would stack a second one.
            if (SupportFragmentManager.FindFragmentById(Resource.Id.MapLayout) == null)
            {
                // A plant with no location gets an empty Location, so the address fields below can
                // be read without a null check.
                var location = (plant.Location ?? new Location()).CleanedLocation();

                // The postal code is shown, the seek bar is hidden and device GPS is not used; the
                // texts and culture localize the fragment.
                var mapFragment = MapsFragment.NewInstance(new MapsFragment.Args()
                {
                    Camera = camera,
                    Marker = marker,
                    ShowPostalCode = true,
                    ShowSeekBar = false,
                    UseGpsPosition = false,
                    Texts = new MapsFragment.Args.LocalizableTexts()
                    {
                        SubHeader = Resources.GetText(Resource.String.AddressSubheaderInfoText),
                        YourHomeTitle = Resources.GetText(Resource.String.YourHomeTitle),
                        ToastMessage = Resources.GetText(Resource.String.GmapsMoveMarkerInstructions),
                        SuggestionTitle = Resources.GetText(Resource.String.AddressInfoMessage)
                    },
                    Location = new MapsFragment.Args.LocationInfo()
                    {
                        Admin1 = location.Admin1Name,
                        Admin2 = location.Admin2Name,
                        PostalCode = location.PostalCode,
                        Street = location.Address,
                        City = location.CityName,
                        Country = location.CountryCode
                    }

                }.WithCulture(SystemCulture.Current));

                // The tag "maps" is the one _Handle_Save_Click looks up.
                SupportFragmentManager
                    .BeginTransaction()
                    .Add(Resource.Id.MapLayout, mapFragment, "maps")
                    .Commit();
            }

            FontManager.SetTypefaceRecursive(FindViewById(Resource.Id.TopLayout));
            FindViewById<Button>(Resource.Id.SaveButton).Click += _Handle_Save_Click;
            FindViewById<ImageView>(Resource.Id.navIcon).Click += (o, e) =>
            {
                OnBackPressed();
            };

            // The fetch uses CancellationToken.None, so leaving the screen does not stop it.
            var countryCache = Singleton<CountryCache>.Instance;

            var countries = await countryCache.Countries(CancellationToken.None);

            // This replaces the list rather than merging into it. Once it runs, only cache codes
            // are accepted; until then, the CountryHelper codes apply.
            m_enabledCountries.Clear();
            m_enabledCountries.AddRange(countries.Select(x => x.Code));
        }

        /// <summary>
        /// Checks run in order and stop at the first failure with one error: country present,
        /// country in m_enabledCountries, street present, latitude present, longitude present.
        /// List.Contains compares strings exactly, so "it" would not match "IT".
        /// </summary>
        private bool _Validate(MapsFragment.MyState myState)
        {
            // A blank country and a country that is not allowed share the same message.
            if (myState.Country.IsNullOrBlank())
            {
                MessageBox.ShowError(this, Resources.GetString(Resource.String.ErrorCountryNonAmmesso));

                return false;
            }
            string countryCode = myState.Country;

            if (!m_enabledCountries.Contains(countryCode))
            {
                MessageBox.ShowError(this, Resources.GetString(Resource.String.ErrorCountryNonAmmesso));

                return false;
            }

            if (myState.Street.IsNullOrBlank())
            {
                MessageBox.ShowError(this, Resources.GetString(Resource.String.ErrorEnterStreet));

                return false;
            }

            if (!myState.Latitude.HasValue)
            {
                MessageBox.ShowError(this, Resources.GetString(Resource.String.ErrorNoLatitude));

                return false;
            }

            if (!myState.Longitude.HasValue)
            {
                MessageBox.ShowError(this, Resources.GetString(Resource.String.ErrorNoLongitude));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Read from AppState on every access rather than captured once at creation.
        /// </summary>
        public string GatewayId => AppState.CurrentGatewayId;

        private async void _Handle_Save_Click(object sender, System.EventArgs e)
        {
            // Found by the tag used when the fragment was added in OnCreate.
            var mapsFragment = (MapsFragment)SupportFragmentManager.FindFragmentByTag("maps");

            var myState = mapsFragment.GetState();
            if (!_Validate(myState))
                return;

            // Connectivity is checked only after validation, so invalid input is reported even
            // when offline.
            if (!ConnectivityChecker.IsInternetReachable())
            {
                MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ConnectionProblems));

                return;
            }
            // GetValueOrDefault cannot fall back to zero here, because validation has already
            // required both coordinates.
            var geoInfo = new GoogleMapsDataDTO
            {
                Latitude = myState.Latitude.GetValueOrDefault(),
                Longitude = myState.Longitude.GetValueOrDefault(),
                PostalCode = myState.PostalCode,
                Street = myState.Street,
                City = myState.City,
                CountryCode = myState.Country,
                Adm1 = myState.Admin1,
                Adm2 = myState.Admin2
            };

            var cancellationTokenSource = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, cancellationTokenSource))
            {
                try
                {
                    var result = await PlantProxy._.SetGmapsLocation(AppState.AuthToken, GatewayId, geoInfo, cancellationTokenSource.Token);

                    // On failure the local plant is left unchanged; the database is written only
                    // after the server accepts the location.
                    if (!result.Success)
                    {
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.ErrorOperationNotPossibile), null);

                        return;
                    }

                    var plant = Database._.Plants.Get(GatewayId);

                    // The plant gets a new Location built only from the DTO's fields; other
                    // properties of the previous Location are not carried over.
                    plant.Location = new Location
                    {
                        Latitude = geoInfo.Latitude,
                        PostalCode = geoInfo.PostalCode,
                        Longitude = geoInfo.Longitude,
                        Admin1Name = geoInfo.Adm1,
                        Admin2Name = geoInfo.Adm2,
                        CountryCode = geoInfo.CountryCode,
                        CityName = geoInfo.City,
                        Address = geoInfo.Street
                    };

                    // The activity stays open after saving, and no message is shown on success.
                    Database._.Plants.AddOrUpdate(plant);
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ProcessCancelled));
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.ConnectionProblems));
                }
                catch (System.Exception ex)
                {
                    // Other failures, including a database error after a successful server call,
                    // go to ExceptionManager and are reported as a failed map update.
                    ExceptionManager.Manage(ex);

                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.GmapUpdateFailed));
                }
            }
        }

        /// <summary>
        /// Initial allowed list of two-letter codes from CountryHelper, built before OnCreate runs;
        /// OnCreate later replaces it.
        /// </summary>
        private readonly List<string> m_enabledCountries = new List<string>(_EnabledCountries());

        /// <summary>
        /// Static because a field initializer cannot call instance members.
        /// </summary>
        static IEnumerable<string> _EnabledCountries()
        {
            return CountryHelper.EnabledCountries().Select(x => x.TwoLettersCode());
        }
    }
}
