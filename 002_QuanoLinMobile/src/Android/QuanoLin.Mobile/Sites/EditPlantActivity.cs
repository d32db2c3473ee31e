/*
 * Screen for renaming a plant and showing its stored location, keyed by the gateway id held in
 * AppState. OnCreate closes the screen when no login exists or no gateway id is set; otherwise it
 * wires the save, set-location and back buttons. OnStart reads the plant from the local database
 * each time the screen becomes visible and fills the name and location views. Saving sends the
 * trimmed name, plus street and postal code when the plant has a location, through the plant
 * service, then reloads the name from the database.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

using BrineNex.Common.Communications.Models;

using UtilsLite;
using UtilsLite.Extensions;

using QuanoLin.Mobile.Demo;
using QuanoLin.Mobile.Entities;
using UtilsLite.Droid;


namespace QuanoLin.Mobile {

    //  EditPlantActivity
    [Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden)]
    public class EditPlantActivity : Infrastructure.FragmentActivityBase
    {
        /// <summary>
        /// Both services are reached through Value at each use, so whatever is held there at call
        /// time is the instance used.
        /// </summary>
        public readonly UtilsLite.Patterns.Injectable<Entities.Repos.IDatabase>   Database             = new UtilsLite.Patterns.Injectable<Entities.Repos.IDatabase>();
        public readonly UtilsLite.Patterns.Injectable<Core.Services.IPlantService> PlantService         = new UtilsLite.Patterns.Injectable<Core.Services.IPlantService>();
        
        EditText                        m_txtPlantName;
        TextView                        m_txtEditPlantTitle;

        /// <summary>
        /// Looked up on every access rather than stored; the save handler reads their Text to build
        /// the request.
        /// </summary>
        TextView                        AddressView => FindViewById<TextView>(Resource.Id.txtAddress);
        TextView                        CapView     => FindViewById<TextView>(Resource.Id.txtCAP);


        public string GatewayId => AppState.CurrentGatewayId;


        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            //  set layout
            SetContentView(Resource.Layout.plant_settings_layout);


            // With no stored login the screen closes at once; the return is needed because Finish
            // does not stop the rest of OnCreate from running.
            var l = Database.Value.Logins.TryGetMostRecent();
            if (l == null)
            {
                Finish();
                return;
            }


            //  validate GatewayId
            if (AppState.CurrentGatewayId.IsNullOrBlank(true))
            {
                // Finishing inside OnCreate makes Android skip OnStart, so the database lookup by
                // GatewayId there never runs with a blank id.
                Logger.WriteWarning("App was killed by Android");
                Finish(); // used full if app was killed
                return;
            }


            //  initialization
            m_txtPlantName      = FindViewById<EditText>(Resource.Id.txtEditPlantNameValue);
            var btnSave         = FindViewById<Button>(Resource.Id.btn_save);
            var btnSetLoc       = FindViewById<Button>(Resource.Id.btn_set_location);

            //  set click listener
            btnSetLoc.Click += _Handle_BtnSetLocation_Click;
            m_txtPlantName.Enabled = true;
            btnSave.Click += _Handle_Save_Click;
            ViewHelper.VisibleOrGone(btnSave, true);

            //  back
            (FindViewById<ImageView>(Resource.Id.ivBack)).Click += (o, e) => OnBackPressed();

        }

        /// <summary>
        /// Runs on every return to the screen, including coming back from the location editor
        /// started below, so the views are refilled from the current stored plant. It expects
        /// Plants.Get to return a plant for the gateway id.
        /// </summary>
        protected override async void OnStart()
        {
            base.OnStart();

            var plant = Database.Value.Plants.Get(GatewayId);


            //  set props
            m_txtEditPlantTitle = FindViewById<TextView>(Resource.Id.txtTitle);
            m_txtEditPlantTitle.Text = Resources.GetString(Resource.String.plantSettingsTitle);
            FontManager.SetTypefaceRecursive(FindViewById<View>(Resource.Id.mainlayout));


            //  bind data
            //      Name
            var txtCity     = FindViewById<TextView>(Resource.Id.txtCity);
            var txtCounty   = FindViewById<TextView>(Resource.Id.txtProvince);
            var txtRegion   = FindViewById<TextView>(Resource.Id.txtRegion);
            var txtCountry  = FindViewById<TextView>(Resource.Id.txtCountry);

            
            // A blank name falls back to the gateway serial, so a name of only spaces shows the
            // serial, while " Pump " shows "Pump".
            m_txtPlantName.Text = (plant.Name.IsNullOrBlank(true))
                ? plant.GatewaySerial
                : plant.Name.Trim();

            // A missing location is replaced by an empty one so the field reads below need no null
            // checks; hasLocation still records whether one was stored and alone decides whether
            // address and postal code show.
            var location = (plant.Location==null ? new Location() : plant.Location).CleanedLocation();
            var hasLocation = (plant.Location != null);
            ViewHelper.VisibleOrGone(txtCountry, !location.CountryCode.IsNullOrBlank(true));
            ViewHelper.VisibleOrGone(txtRegion, !location.Admin1Name.IsNullOrBlank(true));
            ViewHelper.VisibleOrGone(txtCounty, !location.Admin2Name.IsNullOrBlank(true));
            ViewHelper.VisibleOrGone(txtCity, !location.CityName.IsNullOrBlank(true));
            ViewHelper.VisibleOrGone(AddressView, hasLocation);
            ViewHelper.VisibleOrGone(CapView, hasLocation);
            // Texts are written only for non-blank values, so a view that stays hidden keeps its
            // previous text.
            if (!location.CountryCode.IsNullOrBlank(true))
                txtCountry.Text = location.CountryCode;
            if (!location.Admin1Name.IsNullOrBlank(true))
                txtRegion.Text = location.Admin1Name;
            if (!location.Admin2Name.IsNullOrBlank(true))
                txtCounty.Text = location.Admin2Name;
            if (!location.CityName.IsNullOrBlank(true))
                txtCity.Text = location.CityName;
            if (!location.Address.IsNullOrBlank(true))
                AddressView.Text = location.Address;
            if (!location.PostalCode.IsNullOrBlank(true))
                CapView.Text = location.PostalCode;
        }



        void _Handle_BtnSetLocation_Click(object sender, EventArgs e)
        {
            // In demo mode the tap does nothing and no editor opens.
            if (AppState.DemoMode)
                return;
            
            //  show edit location
            var editLocationActivity = new Intent(this, typeof(EditGmapsLocationActivity));
            StartActivity(editLocationActivity);
        }


        /// <summary>
        /// The wait box is tied to cts, and the using block closes it on every exit, including the
        /// early returns below. A TaskCanceledException or InternetUnreachableException from the
        /// service call becomes an info message rather than an error.
        /// </summary>
        async void _Handle_Save_Click(object sender, EventArgs e)
        {
            var cts = new CancellationTokenSource();
            using (MessageBox.ShowWait(this, cts))
            {
                try
                {
                    var nickname = m_txtPlantName.Text.Trim();
                    
                    var plant = Database.Value.Plants.Get(GatewayId);
                    var hasLoc= (plant.Location != null);

                    // Street and postal code are filled only when the plant already has a
                    // location; otherwise both stay null.
                    var rename = new RenamePlantEtcDTO
                    {
                        Name = nickname,
                        Street = hasLoc ? AddressView.Text.Trim() : null,
                        PostalCode = hasLoc ? CapView.Text.Trim() : null,
                    };
                    // This check runs before any network call, so a plant with a location cannot
                    // be saved with a blank address.
                    if (hasLoc && AddressView.Text.IsNullOrBlank(true))
                    {
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.INVALIDADDRESS));
                        return;
                    }
                    var res = await PlantService.Value.RenamePlantEtc(AppState.AuthToken, GatewayId, rename, cts.Token);
                    if (!res.Success)
                    {
                        MessageBox.ShowError(this, Resources.GetString(Resource.String.SQLSERVERERROR));
                        return;
                    }

                    // The name is reloaded from the local database rather than taken from the
                    // response, with the same serial fallback as in OnStart.
                    var plantFin = Database.Value.Plants.Get(GatewayId);
                    m_txtPlantName.Text = (plantFin.Name.IsNullOrBlank(true))
                        ? plantFin.GatewaySerial
                        : plantFin.Name.Trim();
                }
                catch (TaskCanceledException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.OPERATIONCANCELLED));
                }
                catch (InternetUnreachableException)
                {
                    MessageBox.ShowInfo(this, Resources.GetString(Resource.String.INTERNETUNREACHABLE));
                }
            }
        }
    }
}
