/*
 * Hosts a map screen where the user picks a point and a radius, and turns that point into address
 * fields. The arguments seed the state, and the map is configured when it becomes ready. Once the
 * map has loaded, the marker and camera are placed from GPS, a given camera box or the seeded
 * marker. Long clicks, marker drags, the my-location controls, GPS readings and a place search all
 * move the marker and circle together and start a reverse geocode, which retries and then fills
 * the address fields in the shared state. Work from background continuations reaches the UI
 * through a pause-aware message handler, and any explicit user choice sets a flag that stops
 * further GPS-driven moves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using BrineNex.Common.Communications.Models;
using BrineNex.Mobile.WiFiConfiguration;
using QuanoLin.Mobile.Communications.Proxies;
using QuanoLin.Mobile.Core.Infrastructure;
using QuanoLin.Mobile.Presentation.Places;
using Java.Interop;
using Newtonsoft.Json;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Droid;
using UtilsLite.Droid.RuntimePermissions;
using UtilsLite.Extensions;
using UtilsLite.Patterns;
using Location = Android.Locations.Location;
using LocationManager = Android.Locations.LocationManager;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Fragment that serves as its own listener for map, marker, camera, location provider and seek
    /// bar callbacks. Its selection lives in the base class state object, reached as _State.
    /// </summary>
    public class MapsFragment : FragmentBase<MapsFragment.MyState>,
                                IOnMapReadyCallback,
                                GoogleMap.IOnMyLocationClickListener,
                                GoogleMap.IOnMyLocationButtonClickListener,
                                GoogleMap.IOnMapClickListener,
                                GoogleMap.IOnMapLongClickListener,
                                GoogleMap.IOnMarkerDragListener,
                                GoogleMap.IOnMarkerClickListener,
                                GoogleMap.IOnCameraMoveStartedListener,
                                Android.Locations.ILocationListener,
                                SeekBar.IOnSeekBarChangeListener,
                                GoogleMap.IOnMapLoadedCallback
    {
        /// <summary>
        /// Receives the state after each change. OnStart attaches the host activity when it
        /// implements this interface, and OnStop detaches it.
        /// </summary>
        public interface IStateChangedListener
        {
            void OnChanged(MyState state);
        }

        /// <summary>
        /// Holds the current selection: coordinates, address parts, circle radius and the flag that
        /// stops GPS-driven updates. Every setter notifies the listener. Latitude and Radius pass
        /// this instance, while the other setters pass a copy.
        /// </summary>
        public class MyState : UtilsLite.ICloneable
        {
            private IStateChangedListener m_listener;
            private double? m_latitude;
            private double? m_longitude;
            private string m_country;
            private string m_admin1;
            private string m_admin2;
            private string m_city;
            private string m_postalCode;
            private string m_street;
            private int m_radius;

            /// <summary>
            /// Once true, location callbacks are ignored and the marker no longer follows GPS.
            /// </summary>
            private bool m_stopGeoUpdates;

            public void SetListener(IStateChangedListener value)
            {
                m_listener = value;
            }

            public double? Latitude
            {
                get => m_latitude;
                set
                {
                    m_latitude = value;
                    m_listener?.OnChanged(this);
                }
            }

            public double? Longitude
            {
                get => m_longitude;
                set
                {
                    m_longitude = value;
                    // The copy is taken after the field is set, so it already holds the new value.
                    m_listener?.OnChanged(this.CloneMe());
                }
            }

            public string Country
            {
                get => m_country;
                set
                {
                    m_country = value;
                    m_listener?.OnChanged(this.CloneMe());
                }
            }

            public string Admin1
            {
                get => m_admin1;
                set
                {
                    m_admin1 = value;
                    m_listener?.OnChanged(this.CloneMe());
                }
            }

            public string Admin2
            {
                get => m_admin2;
                set
                {
                    m_admin2 = value;
                    m_listener?.OnChanged(this.CloneMe());
                }
            }

            public string City
            {
                get => m_city;
                set
                {
                    m_city = value;
                    m_listener?.OnChanged(this.CloneMe());
                }
            }

            public string PostalCode
            {
                get => m_postalCode;
                set
                {
                    m_postalCode = value;
                    m_listener?.OnChanged(this.CloneMe());
                }
            }

            public string Street
            {
                get => m_street;
                set
                {
                    m_street = value;
                    m_listener?.OnChanged(this.CloneMe());
                }
            }

            public bool StopGeoUpdates
            {
                get => m_stopGeoUpdates;
                set
                {
                    m_stopGeoUpdates = value;
                    m_listener?.OnChanged(this.CloneMe());
                }
            }

            public int Radius
            {
                get => m_radius;
                set
                {
                    m_radius = value;
                    m_listener?.OnChanged(this);
                }
            }

            /// <summary>
            /// Only Country counts. A state with a city and street but a blank country is still
            /// undefined, which hides the address lines and makes MarkerCircle return None.
            /// </summary>
            public bool IsAddressDefined()
            {
                return new[]
                  {
                    Country,
                  }.All(x => !x.IsNullOrBlank());
            }

            /// <summary>
            /// Built through the property setters, but the new object has no listener yet, so no
            /// notifications fire. The listener itself is not copied.
            /// </summary>
            public object Clone()
            {
                return new MyState
                {
                    Admin1    = Admin1,
                    Admin2    = Admin2,
                    City      = City,
                    Country   = Country,
                    Latitude  = Latitude,
                    Longitude = Longitude,
                    PostalCode = PostalCode,
                    Radius     = Radius,
                    StopGeoUpdates = StopGeoUpdates,
                    Street         = Street,
                };
            }
        }

        /// <summary>
        /// Saved selection, passed in as the initial marker and handed back by MarkerCircle.
        /// </summary>
        public class MapCircle : IValidatable
        {
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public int    Radius { get; set; }

            public LatLng ToLatLng()
            {
                return new LatLng(Latitude, Longitude);
            }

            /// <summary>
            /// Fails when Radius is zero or negative.
            /// </summary>
            public void Validate()
            {
                Check.That()
                     .WithId("190215152643")
                     .IsTrue(Radius > 0);
            }
        }

        /// <summary>
        /// Camera box given by its north-east and south-west corners, in degrees.
        /// </summary>
        public class CameraBounds
        {
            public CameraBounds()
            {}

            public CameraBounds(double neLat, double neLng, double swLat, double swLng)
            {
                NeLatitude  = neLat;
                NeLongitude = neLng;
                SwLatitude  = swLat;
                SwLongitude = swLng;
            }

            public double NeLatitude { get; set; }
            public double NeLongitude { get; set; }
            public double SwLatitude { get; set; }
            public double SwLongitude { get; set; }
        }

        /// <summary>
        /// Settings read from the fragment arguments once, in OnCreateView.
        /// </summary>
        public class Args : IValidatable
        {
            public Args()
            {
                Texts   = new LocalizableTexts();
                Location = new LocationInfo();
            }

            public class LocalizableTexts
            {
                public string SubHeader { get; set; }
                public string YourHomeTitle { get; set; }
                public string ToastMessage { get; set; }
                public string SuggestionTitle { get; set; }
            }

            public class LocationInfo
            {
                public string Country { get; set; }
                public string Admin1 { get; set; }
                public string Admin2 { get; set; }
                public string City { get; set; }
                public string PostalCode { get; set; }
                public string Street { get; set; }
            }

            public LocalizableTexts Texts { get; set; }
            public LocationInfo     Location { get; set; }
            public CameraBounds     Camera{ get; set; }
            public MapCircle        Marker { get; set; }

            public string   CountryCodeFilter         { get; set; }
            public string   CultureName           { get; set; }
            public bool?    ShowPostalCode        { get; set; }
            public bool?    UseGpsPosition        { get; set; }
            public bool?    ShowSeekBar           { get; set; }

            /// <summary>
            /// True when any of the six address fields has non-whitespace text after trimming, so a
            /// postal code alone is enough.
            /// </summary>
            public bool IsLocationDefined()
            {
                if (Location == null)
                    return false;

                return new[]
                {
                  Location.Country,
                  Location.Admin1,
                  Location.Admin2,
                  Location.City,
                  Location.Street,
                  Location.PostalCode,
                }
                 .Select(x => x.EmptyIfNull().Trim())
                 .Any(x => !x.IsNullOrBlank());
            }

            /// <summary>
            /// Stores the two-letter language of the culture. The invariant culture is replaced by
            /// "en", then parents are climbed until a neutral culture is reached, so "it-IT"
            /// becomes its parent "it". Returns the same instance for chaining.
            /// </summary>
            public Args WithCulture(CultureInfo culture)
            {
                while (culture.Equals(CultureInfo.InvariantCulture))
                    culture = CultureInfo.GetCultureInfo("en");

                while (!culture.IsNeutralCulture)
                    culture = culture.Parent;

                CultureName = culture.TwoLetterISOLanguageName;
                return this;
            }

            /// <summary>
            /// Only the marker is checked, and only when present.
            /// </summary>
            public void Validate()
            {
                Marker?.Validate();
            }
        }

        /// <summary>
        /// Filled once from the fragment arguments; later calls to EnsureInitialized keep the first
        /// value.
        /// </summary>
        private readonly SettableOnce<Args> m_args          = new SettableOnce<Args>();
        private       GoogleMap          m_map;
        private       Circle             m_circle;
        /// <summary>
        /// Kept beside the circle so the circle can be rebuilt at a new center with the current
        /// radius and colors.
        /// </summary>
        private       CircleOptions      m_circleOptions;
        /// <summary>
        /// Number of times the queued camera action runs; see the SetCamera message.
        /// </summary>
        private       int                m_setCameraRetries = 3;
        private       Marker             m_marker;
        private       PauseHandlerDelegate    m_pauseHandler;
        private       View               m_rootView;
        private       LocationManager    m_locationManager;
        private       Location           m_currentLocation;
        private       Vibrator           m_vibrator;
        /// <summary>
        /// Camera move chosen in _OnMapLoaded and replayed by the SetCamera message until the
        /// retries run out.
        /// </summary>
        private       Action             m_setCameraAction;
        private       FusedLocationProviderClient m_fusedLocationProviderClient;
        /// <summary>
        /// Set when OnStart registers for GPS and network updates, so that OnStop knows to
        /// unregister.
        /// </summary>
        private       bool               m_positionUpdatesRequested;

        public readonly Injectable<IGeonameProxy>              GeonameProxy = new Injectable<IGeonameProxy>();
        public readonly Injectable<IAppEnvironment>            AppEnvironment = new Injectable<IAppEnvironment>();
        public readonly Injectable<GeolocationManager>         GeolocationManager = new Injectable<GeolocationManager>();
        public readonly Injectable<GooglePlayServicesHelper>   GooglePlayServicesHelper = new Injectable<GooglePlayServicesHelper>();
        public readonly Injectable<IGeolocationService>        GeolocationService = new Injectable<IGeolocationService>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Uses the application context, so these services do not depend on the activity.
            m_locationManager   = (LocationManager) global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.LocationService);
            m_vibrator          = (Vibrator)        global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.VibratorService);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            m_pauseHandler = new PauseHandlerDelegate(_OnMessageReceived);

            // Arguments must be loaded here because everything below, including the map callbacks,
            // reads m_args.Value.
            m_args.EnsureInitialized(() => this.Arguments<Args>());

            // Seeds the state from the arguments before the view exists. The listener is not
            // attached until OnStart, so these writes notify nobody.
            if (m_args.Value.IsLocationDefined())
            {
                var gp = m_args.Value.Location;
                _State.Admin1    = gp.Admin1;
                _State.Admin2    = gp.Admin2;
                _State.City      = gp.City;
                _State.Street    = gp.Street;
                _State.Country   = gp.Country;
                _State.PostalCode = gp.PostalCode;
            }

            if (m_args.Value.Marker != null)
            {
                _State.Latitude  = m_args.Value.Marker.Latitude;
                _State.Longitude = m_args.Value.Marker.Longitude;
            }

            var rootView = inflater.Inflate(Resource.Layout.MapsFragment, container, false);
            m_rootView      = rootView;

            // Reuses the child map fragment if one is already in the container, otherwise adds
            // one. Either way, the map arrives later in OnMapReady.
            var mapFragment = (SupportMapFragment)FragmentManager.FindFragmentById(Resource.Id.MapsFragment_FragmentArea);
            if (mapFragment == null)
            {
                var ft = FragmentManager.BeginTransaction();
                mapFragment = new SupportMapFragment();
                ft.Add(Resource.Id.MapsFragment_FragmentArea, mapFragment);
                ft.Commit();
            }

            mapFragment.GetMapAsync(this);

            var searchWrapper = rootView.FindViewById<LinearLayout>(Resource.Id.MapsFragment_SearchWrapper);
            searchWrapper.Click      += _Handle_SearchWrapper_Click;


            // Runs before the street handlers are attached, so filling the street box here does
            // not write back into the state.
            _RefreshAddressLines();

            // Removing before adding keeps at most one subscription of each handler.
            Address3Text.AfterTextChanged -= _Handle_Address3Text_AfterTextChanged;
            Address3Text.AfterTextChanged += _Handle_Address3Text_AfterTextChanged;

            Address3Text.Click            -= _Handle_Address3Text_Click;
            Address3Text.Click            += _Handle_Address3Text_Click;

            Address3Text.EditorAction     -= _Handle_Address3Text_EditorAction;
            Address3Text.EditorAction     += _Handle_Address3Text_EditorAction;

            SuggestionText.Text = m_args.Value.Texts.SuggestionTitle;

            // Falls back to a placeholder text when no suggestion title was given.
            if (m_args.Value.Texts.SuggestionTitle.IsNullOrBlank())
                SuggestionText.Text = "~Choose a location";

            SeekBarWrapper.VisibleOrGone(m_args.Value.ShowSeekBar.ValueOrDefault());

            SeekBar.SetOnSeekBarChangeListener(this);

            SatelliteButton.Alpha    = 0.2f;
            SatelliteButton.Click    -= _Handle_SatelliteButton_Click;
            SatelliteButton.Click    += _Handle_SatelliteButton_Click;

            // Runs after the state was seeded from the marker, so an invalid radius throws here,
            // before the view is returned.
            m_args.Value.Validate();

            var showSubHeader = !m_args.Value.Texts.SubHeader.IsNullOrBlank();

            SubHeaderText.VisibleOrGone(showSubHeader);

            if (showSubHeader)
                SubHeaderText.Text = m_args.Value.Texts.SubHeader.Trim();

            m_fusedLocationProviderClient = LocationServices.GetFusedLocationProviderClient(Activity);

            return rootView;
        }

        public override void OnResume()
        {
            base.OnResume();
            m_pauseHandler.Resume();
        }

        public override void OnPause()
        {
            base.OnPause();
            m_pauseHandler.Pause();
        }

        public override void OnStart()
        {
            base.OnStart();
            // An activity that does not implement the listener yields null, which turns
            // notifications off.
            _State.SetListener(Activity as IStateChangedListener);

            // Bring SatelliteButton to front
            var button = m_rootView.FindViewById<ImageButton>(Resource.Id.MapsFragment_SatelliteButton);
            var mapWrapper = m_rootView.FindViewById<FrameLayout>(Resource.Id.MapsFragment_FragmentArea);
            // Removing and re-adding the button makes it the last child of the frame layout, so it
            // is drawn above the map.
            mapWrapper.RemoveView(button);
            mapWrapper.AddView(button);
            mapWrapper.Invalidate();

            // Geolocation counts as active only with the fine-location permission, device location
            // switched on and Play Services available.
            var isLocationEnabled = _IsGeolocationActive();

            if (m_map != null)
                m_map.MyLocationEnabled = isLocationEnabled;

            if (m_args.Value.UseGpsPosition.ValueOrDefault() && isLocationEnabled)
            {
                // Starts from the better of the last GPS and network locations, so an address can
                // appear before any new reading arrives.
                m_currentLocation = DroidLocationHelper.BestLocation(m_locationManager.GetLastKnownLocation(LocationManager.GpsProvider),
                                                                     m_locationManager.GetLastKnownLocation(LocationManager.NetworkProvider));

                if (m_currentLocation != null)
                    _PerformReverseGeocodingAsync(m_currentLocation.ToLatLng());


                m_positionUpdatesRequested = true;
                // Zero time and zero distance ask for every update. Updates stop in OnStop or once
                // _StopGeoUpdates runs.
                m_locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0f, this);
                m_locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0f, this);
            }

        }

        public override void OnStop()
        {
            base.OnStop();
            _State.SetListener(null);

            // Only unregisters when OnStart registered.
            if (m_positionUpdatesRequested)
                m_locationManager.RemoveUpdates(this);
        }

        /// <summary>
        /// Configures the map, registers this fragment for all map events, then places the
        /// draggable marker and the circle. The position is the argument marker, else the last
        /// known location, else a fixed fallback. A missing or non-positive radius becomes the
        /// default of 100 m.
        /// </summary>
        void IOnMapReadyCallback.OnMapReady(GoogleMap googleMap)
        {
            m_map = googleMap;
            m_map.SetOnMapClickListener(this);
            m_map.BuildingsEnabled          = true;
            m_map.UiSettings.ZoomControlsEnabled = true;
            m_map.UiSettings.CompassEnabled = false;
            m_map.UiSettings.MapToolbarEnabled = false;
            m_map.UiSettings.RotateGesturesEnabled = false;
            m_map.UiSettings.TiltGesturesEnabled = false;
            m_map.MyLocationEnabled          = _IsGeolocationActive();
            m_map.SetOnMyLocationClickListener(this);
            m_map.SetOnMyLocationButtonClickListener(this);
            m_map.SetOnMapLoadedCallback(this);
            m_map.SetOnMarkerDragListener(this);
            m_map.SetOnMarkerClickListener(this);
            m_map.SetOnCameraMoveStartedListener(this);
            m_map.SetOnMapLongClickListener(this);

            var boundsBuilder = new LatLngBounds.Builder();
            var args          = m_args.Value;

            LatLng position;
            var    radius = k_defaultRadius;

            if (args.Marker != null)
            {
                position = args.Marker.ToLatLng();
                radius   = args.Marker.Radius;
            }
            else
            {
                position = m_currentLocation != null ? m_currentLocation.ToLatLng() : new LatLng(41.890442, 12.492274); // Rome Colosseo :D
            }


            if (radius <= 0)
                radius = k_defaultRadius;

            _State.Radius = radius;

            var markerTitle = args.Texts.YourHomeTitle;

            if (markerTitle.IsNullOrBlank())
                markerTitle = "~Your Home";

            // Draggable so the user can move it; drags end in OnMarkerDragEnd.
            m_marker         = m_map.AddMarker(new MarkerOptions().SetPosition(position).SetTitle(markerTitle).Draggable(true));

            boundsBuilder.Include(position);

            m_circleOptions = new CircleOptions().InvokeStrokeWidth(5f)
                                                 .InvokeStrokeColor(ms_circleStrokeColorMap)
                                                 .InvokeFillColor(ms_circleFillColorMap)
                                                 .InvokeCenter(position)
                                                 .InvokeRadius(radius);

            m_circle = m_map.AddCircle(m_circleOptions);

            // Inverts the seek bar formula with integer division: a radius of 250 gives progress
            // 37, and progress 37 maps back to 248 m. The floor at zero covers radii below 100.
            RadiusText.Text = radius + " m";
            SeekBar.Progress = Math.Max(0, (radius - k_defaultRadius) / 4);
        }

        /// <summary>
        /// Tapping the blue location dot places the marker there, centers the camera and looks up
        /// the address.
        /// </summary>
        void GoogleMap.IOnMyLocationClickListener.OnMyLocationClick(Location location)
        {
            var position = new LatLng(location.Latitude, location.Longitude);
            _MoveMarkerAndCircle(position);
            _SetCamera(position);
            _Vibrate();
            _PerformReverseGeocodingAsync(position);
        }

        /// <summary>
        /// Returning false keeps the map's own move to the user's location, while the async helper
        /// also moves the marker.
        /// </summary>
        bool GoogleMap.IOnMyLocationButtonClickListener.OnMyLocationButtonClick()
        {
            _OnOnMyLocationButtonClickAsync();
            return false;
        }

        /// <summary>
        /// Declared async void, so exceptions are caught here and passed to the exception manager
        /// instead of escaping. A null last location leaves everything unchanged.
        /// </summary>
        private async void _OnOnMyLocationButtonClickAsync()
        {
            try
            {
                var location = await m_fusedLocationProviderClient.GetLastLocationAsync();

                if (location == null)
                    return;

                var position = location.ToLatLng();
                _MoveMarkerAndCircle(position);
                _SetCamera(position);
                _Vibrate();
                _PerformReverseGeocodingAsync(position);
            }
            catch (Exception ex)
            {
                ExceptionManager.Manage(ex);
            }
        }


        /// <summary>
        /// A plain tap only shows a hint toast; it does not move the marker.
        /// </summary>
        void GoogleMap.IOnMapClickListener.OnMapClick(LatLng point)
        {
            _ShowToast();
        }

        void GoogleMap.IOnMarkerDragListener.OnMarkerDrag(Marker marker)
        {
            // Ignored
        }

        /// <summary>
        /// The drag already stopped GPS updates when it started. Here the circle follows the
        /// marker's final position and the address is refreshed.
        /// </summary>
        void GoogleMap.IOnMarkerDragListener.OnMarkerDragEnd(Marker marker)
        {
            _StopGeoUpdates();
            _MoveMarkerAndCircle(marker.Position);
            _Vibrate();
            _PerformReverseGeocodingAsync(marker.Position);
        }

        void GoogleMap.IOnMarkerDragListener.OnMarkerDragStart(Marker marker)
        {
            _StopGeoUpdates();
        }

        /// <summary>
        /// Returning false keeps the default marker click behavior in addition to the toast.
        /// </summary>
        bool GoogleMap.IOnMarkerClickListener.OnMarkerClick(Marker marker)
        {
            _ShowToast();
            return false;
        }

        /// <summary>
        /// A long press is the other way, besides dragging, to place the marker by hand, so it also
        /// stops GPS updates.
        /// </summary>
        void GoogleMap.IOnMapLongClickListener.OnMapLongClick(LatLng point)
        {
            _MoveMarkerAndCircle(point);
            _Vibrate();
            _PerformReverseGeocodingAsync(point);
            _StopGeoUpdates();
        }

        /// <summary>
        /// Only gestures and moves started from the map's own controls count as user intent. Other
        /// camera moves leave GPS following on.
        /// </summary>
        void GoogleMap.IOnCameraMoveStartedListener.OnCameraMoveStarted(int reason)
        {
            if (reason == GoogleMap.OnCameraMoveStartedListener.ReasonGestureConst || reason == GoogleMap.OnCameraMoveStartedListener.ReasonApiAnimationConst)
            {
                _StopGeoUpdates();
            }
        }

        /// <summary>
        /// Maps progress to meters as 100 + 4 × progress, so progress 25 gives 200 m. Both the live
        /// circle and the stored options are updated, so a rebuilt circle keeps the radius.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            var numberOfMeters = k_defaultRadius + progress * 4;
            RadiusText.Text = numberOfMeters + " m";
            m_circleOptions.InvokeRadius(numberOfMeters);
            m_circle.Radius = numberOfMeters;
            _State.Radius = numberOfMeters;
        }

        void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar seekBar)
        {
            // Ignored
        }

        void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar seekBar)
        {
            // Ignored
        }

        /// <summary>
        /// Follows the device until the user takes over. The marker moves only when the new reading
        /// beats the previous best. An address lookup runs for the first reading, or for a move
        /// above 0.0005 degrees in latitude or longitude, which is about 55 m in latitude.
        /// </summary>
        void Android.Locations.ILocationListener.OnLocationChanged(Location location)
        {
            // Updates may still arrive after RemoveUpdates; the flag drops them.
            if (_State.StopGeoUpdates)
                return; // ignore pending callback

            var best = DroidLocationHelper.BestLocation(location, m_currentLocation);

            if (best == null)
                return;

            if (ReferenceEquals(best, location))
            {
                // Update map with the latest best known location

                var position = location.ToLatLng();
                _MoveMarkerAndCircle(position);
                _SetCamera(position);

                if (m_currentLocation == null)
                    _PerformReverseGeocodingAsync(position);
                else
                {
                    var latDelta = Math.Abs(m_currentLocation.Latitude - position.Latitude);
                    var lngDelta = Math.Abs(m_currentLocation.Longitude - position.Longitude);

                    if (latDelta > 0.0005 || lngDelta > 0.0005)
                        _PerformReverseGeocodingAsync(position);
                }
            }

            // Stored even when the new reading was worse, so the comparison base is always the
            // best location seen.
            m_currentLocation = best;
        }

        void Android.Locations.ILocationListener.OnProviderDisabled(string provider)
        {
            // ignored
        }

        void Android.Locations.ILocationListener.OnProviderEnabled(string provider)
        {
            // ignored
        }

        void Android.Locations.ILocationListener.OnStatusChanged(string provider, [Android.Runtime.GeneratedEnum] Android.Locations.Availability status, Bundle extras)
        {
            // ignored
        }

        /// <summary>
        /// ARGB colors: the red pair is for the normal map and the white pair for satellite view.
        /// </summary>
        static readonly int ms_circleStrokeColorMap      = (int)Color.Argb(192, 196, 18, 48);
        static readonly int ms_circleFillColorMap        = (int)Color.Argb(40,  196, 18, 48);
        static readonly int ms_circleStrokeColorSatellite= (int)Color.Argb(255, 255, 255, 255);
        static readonly int ms_circleFillColorSatellite  = (int)Color.Argb(70,  255, 255, 255);

        /// <summary>
        /// With UseGpsPosition the current position is awaited first. The continuation may run off
        /// the UI thread, which is why _OnMapLoaded switches to it.
        /// </summary>
        void GoogleMap.IOnMapLoadedCallback.OnMapLoaded()
        {
            if (m_args.@_.UseGpsPosition.ValueOrDefault())
                GeolocationService.@_.CurrentPositionAsync().ContinueWith(t => _OnMapLoaded(t.Result));
            else
                _OnMapLoaded(null);

        }

        /// <summary>
        /// Places the marker and camera once the map has loaded. GPS coordinates, when given, win
        /// over the circle's current center and over the argument camera box. Without them, the box
        /// is used if present, otherwise the circle center. The address lookup runs only when the
        /// arguments carried no address.
        /// </summary>
        private void _OnMapLoaded(IGpsCoords gpsCoords)
        {
            // Keeps this position as the best known location, so later GPS updates are compared
            // against it.
            var droidGpsCoords = (DroidGpsCoords)gpsCoords;
            if (droidGpsCoords != null)
                m_currentLocation = droidGpsCoords.DroidLocation;

            this.Activity.RunOnUiThreadIfRequired(() =>
            {
                var position = m_circle.Center;
                var isGpsCoordsDefined = false;

                if (gpsCoords != null)
                {
                    isGpsCoordsDefined = true;
                    position = new LatLng(gpsCoords.Latitude, gpsCoords.Longitude);
                }

                _MoveMarkerAndCircle(position);

                var args   = m_args.Value;
                if (args.Camera != null && !isGpsCoordsDefined)
                {
                    m_setCameraAction = () => _SetCamera(args.Camera);
                }
                else
                {
                    m_setCameraAction = () => _SetCamera(position);

                    if (!args.IsLocationDefined())
                        _PerformReverseGeocodingAsync(position);
                }


                // Address lines from the arguments are redrawn through the handler, queued ahead
                // of the camera message.
                if (args.IsLocationDefined())
                    m_pauseHandler.SendMessage(m_pauseHandler.ObtainMessage((int)eMessage.RefreshAddressLines));

                // The camera move is sent as a message so it runs up to three times, 250 ms apart.
                m_pauseHandler.SendMessage(m_pauseHandler.ObtainMessage((int)eMessage.SetCamera));
            });
        }

        private bool _IsGeolocationActive()
        {
            if (!RuntimePermissionsHelper.HasAccessFineLocationRuntimePermissions(global::Android.App.Application.Context))
                return false;

            if (!GeolocationManager.@_.IsGeolocationActive())
                return false;

            if (!GooglePlayServicesHelper.@_.IsGooglePlayServicesAvailable())
                return false;

            return true;
        }

        /// <summary>
        /// Fits the zoom to the circle. With radius r, scale = 1.5 r / 500 and zoom = trunc(16 −
        /// log2(scale)). For 100 m, scale is 0.3, log2 is about −1.74 and the zoom is 17. For 500
        /// m, scale is 1.5 and the zoom is 15. Without a circle the zoom is 11.
        /// </summary>
        private static int _GetZoomLevel(Circle circle)
        {
            var zoomLevel = 11;
            if (circle != null)
            {
                var radius = circle.Radius + circle.Radius / 2;
                var scale  = radius / 500;
                zoomLevel = (int)(16 - Math.Log(scale) / Math.Log(2));
            }

            return zoomLevel;
        }

        /// <summary>
        /// Writes the coordinates to the state first, so they are stored even before the map
        /// exists. The circle is removed and re-added from the stored options rather than moved in
        /// place.
        /// </summary>
        private void _MoveMarkerAndCircle(LatLng position)
        {
            _State.Latitude   = position.Latitude;
            _State.Longitude  = position.Longitude;

            if (m_marker != null)
            {
                m_marker.Position = position;

                m_circleOptions.InvokeCenter(position);
                m_circle.Remove();
                m_circle = m_map.AddCircle(m_circleOptions);
            }
        }
        public static double _DegreesToRadians(double angle)
        {
            // Degrees to radians; 180 gives π.
            return Math.PI / 180 * angle;
        }

        private static double _RadiansToDegrees(double angle)
        {
            return angle * (180 / Math.PI);
        }

        // Copied from https://github.com/googlemaps/android-maps-utils/blob/master/library/src/com/google/maps/android/SphericalUtil.java
        public static LatLng _ComputeOffset(LatLng from, double distance, double heading)
        {
            // Turns the distance into the angle used by the trigonometry below.
            distance        /= 6371009;
            heading          = _DegreesToRadians(heading);

            var fromLat     = _DegreesToRadians(from.Latitude);
            var fromLng     = _DegreesToRadians(from.Longitude);
            var cosDistance = Math.Cos(distance);
            var sinDistance = Math.Sin(distance);
            var sinFromLat  = Math.Sin(fromLat);
            var cosFromLat  = Math.Cos(fromLat);
            // Destination latitude by the spherical law of cosines. Heading 0 moves north and 90
            // moves east, since cos(heading) drives latitude and sin(heading) drives longitude.
            var sinLat      = cosDistance * sinFromLat + sinDistance * cosFromLat * Math.Cos(heading);
            var dLng        = Math.Atan2(sinDistance * cosFromLat * Math.Sin(heading), cosDistance - sinFromLat * sinLat);

            // The longitude is not wrapped, so results past 180 degrees stay as computed.
            return new LatLng(_RadiansToDegrees(Math.Asin(sinLat)), _RadiansToDegrees(fromLng + dLng));
        }

        /// <summary>
        /// Does nothing until OnMapReady has supplied the map. The zoom comes from the current
        /// circle.
        /// </summary>
        private void _SetCamera(LatLng position)
        {
            if (m_map == null)
                return;

            m_map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(position, _GetZoomLevel(m_circle)));
        }

        /// <summary>
        /// Moves to fit the box with 1 px of padding. The corners are passed in LatLngBounds'
        /// south-west, north-east order.
        /// </summary>
        private void _SetCamera(MapsFragment.CameraBounds bounds)
        {
            if (m_map == null)
                return;

            var newBounds = new LatLngBounds(new LatLng(bounds.SwLatitude, bounds.SwLongitude),
                                             new LatLng(bounds.NeLatitude, bounds.NeLongitude));

            m_map.MoveCamera(CameraUpdateFactory.NewLatLngBounds(newBounds, 1));
        }

        private const  string k_unnamedRoad   = "unnamed road";
        private const  string k_nullAddressComponent = "(null)";
        private const  int    k_defaultRadius = 100;
        private const  int    k_maxGeoCodingRetry = 4;
        private const  int    k_setCameraDelay = 250;

        /// <summary>
        /// Empties placeholder components: null, "unnamed road" and "(null)", in any letter case,
        /// all give "". Anything else is trimmed.
        /// </summary>
        private static string _CleanupAddressComponent(string component)
        {
            if (component == null)
                return string.Empty;

            if (k_unnamedRoad.CaseInsensitiveEquals(component))
                return string.Empty;

            if (k_nullAddressComponent.CaseInsensitiveEquals(component))
                return string.Empty;

            return component.Trim();
        }

        /// <summary>
        /// Retries a failed result while the next attempt stays within four; the result of attempt
        /// 4 is applied whatever it is. A null result clears the fields: Country and PostalCode
        /// become null and the rest become empty.
        /// </summary>
        private void _OnReverseGeocodingResult(ProxyResult<ReverseGeocodingResultDTO> proxyResult, MyPlace hint, LatLng position, int attempt)
        {
            if (attempt + 1 <= k_maxGeoCodingRetry && !proxyResult.Success)
            {
                _PerformReverseGeocodingAsync(position, hint, attempt + 1);
                return;
            }
            
            var firstResult = proxyResult.Result;

            _State.Country    = firstResult?.CountryCode;
            _State.Admin1     = _CleanupAddressComponent(firstResult?.Admin1);
            _State.Admin2     = _CleanupAddressComponent(firstResult?.Admin2);
            _State.City       = _CleanupAddressComponent(firstResult?.City);

            var fullStreet  = _CleanupAddressComponent(firstResult?.Street);
            var streetNo    = _CleanupAddressComponent(firstResult?.StreetNo);

            // The street number is appended only when both parts exist, so "Main Street" and "12"
            // give "Main Street, 12".
            if (!fullStreet.IsNullOrBlank() && !streetNo.IsNullOrBlank())
                fullStreet = fullStreet + ", " + streetNo;

            // A place chosen in search supplies its own street, which wins over the geocoded one
            // when the lookup returned a result.
            string hintStreet = null;
            if (firstResult != null && hint != null)
            {
                hintStreet = _CleanupAddressComponent(hint.Street.EmptyIfNull());

                if (hintStreet.Trim().Length == 0)
                    hintStreet = null;

            }

            _State.Street          = hintStreet ?? fullStreet;
            _State.PostalCode      = firstResult?.PostalCode;

            // The fields are set from a task continuation, so the lines are redrawn through the
            // pause handler rather than here.
            var msg = m_pauseHandler.ObtainMessage((int)eMessage.RefreshAddressLines);
            m_pauseHandler.SendMessage(msg);
        }

        private void _RefreshAddressLines()
        {
            var isDefined = _State.IsAddressDefined();

            SuggestionText.VisibleOrGone(!isDefined);
            AddressText.VisibleOrGone(isDefined);
            Address2Text.VisibleOrGone(isDefined);
            Address3Text.VisibleOrGone(isDefined);

            if (!_State.IsAddressDefined())
            {
                AddressText.Text = string.Empty;
                Address2Text.Text = string.Empty;
                Address3Text.Text = string.Empty;
                return;
            }

            string[] parts = {_State.Country, _State.Admin1, _State.Admin2 };
            AddressText.Text = parts.Select(x => x.EmptyIfNull()).Where(x => !x.IsNullOrBlank()).ToCommaSeparatedString(", ");

            if (m_args.Value.ShowPostalCode.ValueOrDefault())
            {
                parts = new[] {_State.City, _State.PostalCode};
                Address2Text.Text = parts.Select(x => x.EmptyIfNull()).Where(x => !x.IsNullOrBlank()).ToCommaSeparatedString(", ");
            }
            else
            {
                // Without postal codes, the second line holds the city alone.
                Address2Text.Text = _State.City ?? "";
            }

            // Setting this text also fires the AfterTextChanged handler, which writes the same
            // street back into the state.
            Address3Text.Text = _State.Street ?? "";
            // Focus and a caret at the end let the user go on typing the street.
            Address3Text.RequestFocus();

            var length       = Address3Text.Text.Length;

            if (length > 0)
                Address3Text.SetSelection(length);
        }

        /// <summary>
        /// Starts a lookup without waiting for it. A completed call hands its result to
        /// _OnReverseGeocodingResult, which decides on retries. A faulted call retries directly
        /// with attempt + 1. Attempts above four end the chain.
        /// </summary>
        private void _PerformReverseGeocodingAsync(LatLng position, MyPlace hint = null, int attempt = 1)
        {
            if (attempt > k_maxGeoCodingRetry)
                return;

            var task = GeonameProxy
                      .@_.FromGpsCoords(AppState.AuthToken, position.Latitude, position.Longitude, AppEnvironment.@_.SystemCulture, System.Threading.CancellationToken.None);

            task.ContinueWith(t => _OnReverseGeocodingResult(t.Result, hint, position, attempt),
                              TaskContinuationOptions.OnlyOnRanToCompletion);

            task.ContinueWith(t => _PerformReverseGeocodingAsync(position, hint, attempt + 1),
                              TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Idempotent: the first call sets the flag, which fires a state notification, and
        /// unregisters location updates.
        /// </summary>
        private void _StopGeoUpdates()
        {
            if (_State.StopGeoUpdates)
                return;

            _State.StopGeoUpdates = true;
            m_locationManager.RemoveUpdates(this);
        }

        /// <summary>
        /// Shows a long toast with a red-tinted background and white text, lifted 120 dp above the
        /// bottom; at density 2 that is 240 px.
        /// </summary>
        private void _ShowToast()
        {
            var msg = m_args.Value.Texts.ToastMessage;
            if (msg.IsNullOrBlank())
                msg = "~Drag the icon above your home or hold a point on the map";

            var toast = Toast.MakeText(Activity, msg, ToastLength.Long);
            var offset = (int)(120 * Resources.DisplayMetrics.Density);
            var v = toast.View;
            v.Background.SetColorFilter(ColorHelper.FromHexString("#AA3333"), PorterDuff.Mode.SrcIn);
            toast.SetGravity(GravityFlags.Bottom, 0, offset);
            var textView = v.FindViewById<TextView>(global::Android.Resource.Id.Message);
            textView.SetTextColor(ColorHelper.FromHexString("#FFFFFF"));
            toast.Show();
        }

        /// <summary>
        /// Vibrates for 100 ms. Oreo and above use a VibrationEffect, and older versions use the
        /// deprecated overload.
        /// </summary>
        private void _Vibrate()
        {
            if (!m_vibrator.HasVibrator)
                return;

            const long vibrationTime = 100;

            if (DroidVersion.IsAndroidOreoOrAbove())
            {
                var effect = VibrationEffect.CreateOneShot(vibrationTime, VibrationEffect.DefaultAmplitude);
                m_vibrator.Vibrate(effect);
            }
            else
            {
#pragma warning disable CS0618 // disable: obsolete, vibrate(long) has been deprecated
                m_vibrator.Vibrate(vibrationTime);
#pragma warning restore CS0618
            }
        }

        /// <summary>
        /// Opens place search. On OK, the selected place arrives as JSON, the marker moves there
        /// and the place is passed as a hint to the address lookup.
        /// </summary>
        private void _Handle_SearchWrapper_Click(object sender, EventArgs e)
        {
            var intent = new Intent(Activity, typeof(PlacesSearchActivity));
            Action<global::Android.App.Result, Intent, global::Android.App.Activity> onSelected = (result, outIntent, activity) =>
            {
                if (result == global::Android.App.Result.Ok)
                {
                    _StopGeoUpdates();

                    var json  = outIntent.GetStringExtra(PlacesSearchActivity.OutputIntentKeys.SelectedPlace);
                    var place = JsonConvert.DeserializeObject<MyPlace>(json);

                    var position = new LatLng(place.Latitude, place.Longitude);

                    _MoveMarkerAndCircle(position);
                    _SetCamera(position);

                    _PerformReverseGeocodingAsync(position, place);
                }
            };

            Activity.MyStartActivityForResult(intent, onSelected);
        }

        /// <summary>
        /// Handles the two messages. The cast through byte matches eMessage's backing type, and any
        /// other value throws.
        /// </summary>
        private void _OnMessageReceived(Message message)
        {
            var what = (eMessage)(byte)message.What;

            switch (what)
            {
                case eMessage.RefreshAddressLines:
                    _RefreshAddressLines();
                    break;

                // With three retries, the action runs at about 0, 250 and 500 ms and is then
                // cleared. The counter is not reset, so a later SetCamera message runs its action
                // once.
                case eMessage.SetCamera:
                    m_setCameraAction?.Invoke();
                    m_setCameraRetries--;

                    if (m_setCameraRetries <= 0)
                    {
                        m_setCameraAction = null;
                        break;
                    }

                    var retryMsg = m_pauseHandler.ObtainMessage((int)eMessage.SetCamera);
                    m_pauseHandler.SendMessageDelayed(retryMsg, k_setCameraDelay);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Values sent as Message.What. They must fit in a byte because of the cast on receipt.
        /// </summary>
        public enum eMessage : byte
        {
            RefreshAddressLines = 1,
            SetCamera = 2,
        }

        /// <summary>
        /// The arguments travel through the fragment arguments and are read back once in
        /// OnCreateView.
        /// </summary>
        public static MapsFragment NewInstance(Args args)
        {
            return FragmentHelper.NewInstance<MapsFragment>(args);
        }

        /// <summary>
        /// Permissions the host should request before showing the map. Fine location is the one
        /// _IsGeolocationActive checks.
        /// </summary>
        public static IEnumerable<string> DesiredPermissions()
        {
            yield return global::Android.Manifest.Permission.AccessFineLocation;
            yield return global::Android.Manifest.Permission.AccessCoarseLocation;
        }

        /// <summary>
        /// Returns a circle only when both coordinates and a country are present. Otherwise it
        /// returns None, even if a street was typed.
        /// </summary>
        public Option<MapCircle> MarkerCircle()
        {
            if (!_State.Latitude.HasValue || !_State.Longitude.HasValue || !_State.IsAddressDefined())
                return Option<MapCircle>.None;

            return new MapCircle()
            {
                Latitude  = _State.Latitude.ValueOrDefault(),
                Longitude = _State.Longitude.ValueOrDefault(),
                Radius    = _State.Radius,
            };
        }

        /// <summary>
        /// Hands out a copy, so callers cannot change the live state.
        /// </summary>
        public MyState GetState()
        {
            return _State.CloneMe();
        }

        /// <summary>
        /// Touching the street box counts as taking over, so GPS no longer moves the marker.
        /// </summary>
        private void _Handle_Address3Text_Click(object sender, EventArgs e)
        {
            _StopGeoUpdates();
        }

        private void _Handle_Address3Text_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Keeps the state in step with what the user types in the street box.
            _State.Street = Address3Text.Text;
        }

        private void _Handle_Address3Text_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // The Done action hides the soft keyboard.
            if (e.ActionId == ImeAction.Done)
            {
                var text    = (EditText)sender;
                var manager = (InputMethodManager) Activity.GetSystemService(Context.InputMethodService);
                manager.HideSoftInputFromWindow(text.WindowToken, 0);
            }
        }

        /// <summary>
        /// Toggles satellite view. The circle colors switch in both the live circle and the stored
        /// options, so a rebuilt circle keeps them. The button alpha marks the state: 0.7 when on,
        /// 0.2 when off.
        /// </summary>
        private void _Handle_SatelliteButton_Click(object sender, EventArgs e)
        {
            if (m_map == null)
                return;

            if (m_map.MapType != GoogleMap.MapTypeSatellite)
            {
                m_map.MapType                  = GoogleMap.MapTypeSatellite;
                SatelliteButton.Alpha    = 0.7f;
                m_circleOptions.InvokeStrokeColor(ms_circleStrokeColorSatellite);
                m_circleOptions.InvokeFillColor(ms_circleFillColorSatellite);
                m_circle.StrokeColor           = ms_circleStrokeColorSatellite;
                m_circle.FillColor             = ms_circleFillColorSatellite;
            }
            else
            {
                m_map.MapType                  = GoogleMap.MapTypeNormal;
                SatelliteButton.Alpha    = 0.2f;
                m_circleOptions.InvokeStrokeColor(ms_circleStrokeColorMap);
                m_circleOptions.InvokeFillColor(ms_circleFillColorMap);
                m_circle.StrokeColor           = ms_circleStrokeColorMap;
                m_circle.FillColor             = ms_circleFillColorMap;
            }
        }

        /// <summary>
        /// Each access looks the view up again in the root view, so these work only after
        /// OnCreateView.
        /// </summary>
        public TextView SubHeaderText => m_rootView.FindViewById<TextView>(Resource.Id.MapsFragment_SubHeader);
        public TextView SuggestionText => m_rootView.FindViewById<TextView>(Resource.Id.MapsFragment_SuggestionTitle);
        public TextView AddressText => m_rootView.FindViewById<TextView>(Resource.Id.MapsFragment_AddressLine1);
        public TextView Address2Text => m_rootView.FindViewById<TextView>(Resource.Id.MapsFragment_AddressLine2);
        public EditText Address3Text => m_rootView.FindViewById<EditText>(Resource.Id.MapsFragment_AddressLine3);
        public LinearLayout SeekBarWrapper => m_rootView.FindViewById<LinearLayout>(Resource.Id.MapsFragment_SeekBarWrapper);
        public TextView RadiusText => m_rootView.FindViewById<TextView>(Resource.Id.MapsFragment_RadiusSeekbarTexts);
        public SeekBar SeekBar => m_rootView.FindViewById<SeekBar>(Resource.Id.MapsFragment_RadiusSeekbar);
        public ImageButton SatelliteButton => m_rootView.FindViewById<ImageButton>(Resource.Id.MapsFragment_SatelliteButton);
    }
}
