/*
 * Lets the user edit the location and nickname of the current plant, which is identified by
 * AppState.CurrentGatewayId. OnCreate closes the activity at once when no gateway id is set;
 * otherwise it wires the back and save buttons and passes the stored plant to _Initialize.
 * OnStart, on the first start of a non-demo session, runs the GetGeoNames site command and then
 * preselects the country matching the stored plant's country code. Saving builds a Location from
 * the view model's selections and calls SetLocation, then RenamePlant, stopping at the first
 * failure.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using QuanoLin.Mobile.Core.Services;
using QuanoLin.Mobile.Presentation.Site;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;


namespace QuanoLin.Mobile {

    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class EditGeonamesLocationActivity : Infrastructure.SiteActivityBase
    {
        public readonly UtilsLite.Patterns.Injectable<IPlantService>           PlantService      = new UtilsLite.Patterns.Injectable<IPlantService>();
        public readonly UtilsLite.Patterns.Injectable<Entities.Repos.IDatabase> Database         = new UtilsLite.Patterns.Injectable<Entities.Repos.IDatabase>();

        /// <summary>
        /// Set on the first OnStart so geonames are loaded once per activity instance; later starts
        /// of the same instance return early and leave the current selection as it is.
        /// </summary>
        bool m_runOnce;

        /// <summary>
        /// Yields null when no gateway id is set, so callers must cope with a null plant; OnStart
        /// does this with null-conditional access.
        /// </summary>
        Entities.Plant _CurrentPlant() => 
            (!AppState.CurrentGatewayId.IsNullOrBlank()) ? Database.Value.Plants.Get(AppState.CurrentGatewayId) : null;


        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // With no current gateway the session state is gone, which is logged as the process
            // having been killed; the activity finishes, and the return stops the layout and
            // handlers from being set up.
            if (AppState.CurrentGatewayId.IsNullOrBlank(true))
            {
                Logger.WriteWarning("App was killed by Android");
                Finish(); // used full if app was killed
                return;
            }
            
            SetContentView(Resource.Layout.edit_geonames_location_layout);

            //  font
            FontManager.SetTypefaceRecursive(FindViewById<LinearLayout>(Resource.Id.mainlayout));

            (FindViewById<ImageView>(Resource.Id.ivBack)).Click += (o, e) => OnBackPressed();
             
            
            (FindViewById<Button>(Resource.Id.btn_save)).Click += _Handle_Save_Click;

            var plant = _CurrentPlant();
            FindViewById<TextView>(Resource.Id.txtTitle).Text = Resources.GetString(Resource.String.plantSettingsTitle);
            _Initialize(plant);
        }

        protected override async void OnStart()
        {
            base.OnStart();

            // Demo mode skips the server command entirely, so no country list is loaded and no
            // country is preselected.
            if (AppState.DemoMode)
                return;

            if (m_runOnce)
                return;
            m_runOnce = true;


            var plant = _CurrentPlant();
            // On a false result the method ends without touching the country selection.
            if (!(await _TryExecute(eSiteCmdId.GetGeoNames)))
                return;

            // Countries are matched by code; if the plant or its Location is null, the comparison
            // is against null and finds only an entry with a null Code.
            var country = SiteViewModel.Value.CountryList.FirstOrDefault(x => x.Code == plant?.Location?.CountryCode);
            if (country != null)
                SiteViewModel.Value.Country = country;
        }

        async void _Handle_Save_Click(object sender, EventArgs e)
        {
            if (!_Validate())
                return;
            
            
            var address     = FindViewById<EditText>(Resource.Id.site_address_editText).Text;
            var nickname    = FindViewById<EditText>(Resource.Id.site_nickname_editText).Text;
            // Admin1, Admin2 and Country are dereferenced without null checks, while City is
            // handled as optional just below.
            var loc = new Entities.Location
            {
                Address    = address,
                Admin1Id   = SiteViewModel.Value.Admin1.Id,
                Admin1Name = SiteViewModel.Value.Admin1.Name,
                Admin2Id   = SiteViewModel.Value.Admin2.Id,
                Admin2Name = SiteViewModel.Value.Admin2.Name,
                CountryCode= SiteViewModel.Value.Country.Code
            };
            // With no city selected, CityId and CityName keep their default values.
            if (SiteViewModel.Value.City != null)
            {
                loc.CityId   = SiteViewModel.Value.City.Id;
                loc.CityName = SiteViewModel.Value.City.Name;
            }

            // The wait box receives this source, and both service calls use its token; the using
            // closes the wait box on every exit path, including the early returns and the catches.
            var cts = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, cts))
            {
                try
                {
                    var res = await PlantService.Value.SetLocation(AppState.AuthToken, AppState.CurrentGatewayId, loc, cts.Token);
                    if (!res.Success)
                    {
                        MessageBox.ShowInfo(this, Resources.GetString(Resource.String.SQLSERVERERROR));
                        return;
                    }

                    // The rename runs only after the location call succeeded, so a failed rename
                    // leaves the new location already saved.
                    res = await PlantService.Value.RenamePlant(AppState.AuthToken, AppState.CurrentGatewayId, nickname, cts.Token);
                    if (!res.Success)
                    {
                        MessageBox.ShowInfo(this, Resources.GetString(Resource.String.SQLSERVERERROR));
                        return;
                    }
                    MessageBox.ShowToast(this, Resources.GetString(Resource.String.PLANTRENAMED));
                }
                catch (TaskCanceledException)
                {
                    // A cancellation is reported as such rather than as a server error; this catch
                    // must come before the general Exception catch, which would otherwise take it.
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.OPERATIONCANCELLED));
                }
                catch (Exception ex)
                {
                    ExceptionManager.Manage(ex);
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.SQLSERVERERROR));
                }
            }
        }
    }
}
