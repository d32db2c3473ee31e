// Stand-in for Android.Gms.Maps (Google Maps for Android): a map that draws nothing and keeps its camera, markers,
// circles and settings; the map fragment hands it to its callback once ready.
using System.Collections.Generic;
using Android.Gms.Maps.Model;
using Android.Support.V4.App;
using QuanoLin.AndroidStandIn;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float? zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        internal LatLng Target { get; }

        internal float? Zoom { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom)
        {
            return new CameraUpdate(latLng, zoom);
        }

        /// <summary>Centres the camera on the bounds (the zoom stays).</summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding)
        {
            // Padding is ignored and the centre is the plain midpoint of the corners; Google Maps
            // fits the bounds within that padding.
            var center = new LatLng((bounds.Southwest.Latitude + bounds.Northeast.Latitude) / 2, (bounds.Southwest.Longitude + bounds.Northeast.Longitude) / 2);
            return new CameraUpdate(center, null);
        }
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        internal UiSettings()
        {
        }

        /// <summary>
        /// All start false here; Google Maps starts with the compass, toolbar, rotate and tilt
        /// gestures on and the zoom controls off.
        /// </summary>
        public bool CompassEnabled { get; set; }
        public bool MapToolbarEnabled { get; set; }
        public bool RotateGesturesEnabled { get; set; }
        public bool TiltGesturesEnabled { get; set; }
        public bool ZoomControlsEnabled { get; set; }
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;
        public const int MapTypeSatellite = 2;

        private readonly List<Marker> m_markers = new List<Marker>();
        private readonly List<Circle> m_circles = new List<Circle>();

        internal GoogleMap()
        {
        }

        public UiSettings UiSettings { get; } = new UiSettings();

        public int MapType { get; set; } = MapTypeNormal;

        public bool BuildingsEnabled { get; set; }

        /// <summary>
        /// Set without any permission check; Google Maps throws SecurityException unless location
        /// permission was granted.
        /// </summary>
        public bool MyLocationEnabled { get; set; }

        /// <summary>Where the camera looks, and its zoom.</summary>
        public LatLng CameraTarget { get; private set; } = new LatLng(0, 0);

        public float CameraZoom { get; private set; } = 2f;

        public IList<Marker> Markers
        {
            // Not part of Google Maps: a fresh list, in the order added, of the markers not yet
            // removed.
            get { return m_markers.FindAll(x => !x.Removed); }
        }

        public IList<Circle> Circles
        {
            get { return m_circles.FindAll(x => !x.Removed); }
        }

        public void MoveCamera(CameraUpdate update)
        {
            // No camera-move-started listener is called here; Google Maps calls it for moves made
            // through the API too.
            CameraTarget = update.Target;
            CameraZoom = update.Zoom ?? CameraZoom;
        }

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options);
            m_markers.Add(marker);
            return marker;
        }

        public Circle AddCircle(CircleOptions options)
        {
            var circle = new Circle(options);
            m_circles.Add(circle);
            return circle;
        }

        internal IOnCameraMoveStartedListener CameraMoveStartedListener { get; private set; }
        internal IOnMapClickListener MapClickListener { get; private set; }
        internal IOnMapLongClickListener MapLongClickListener { get; private set; }
        internal IOnMarkerClickListener MarkerClickListener { get; private set; }
        internal IOnMarkerDragListener MarkerDragListener { get; private set; }
        internal IOnMyLocationButtonClickListener MyLocationButtonClickListener { get; private set; }
        internal IOnMyLocationClickListener MyLocationClickListener { get; private set; }

        public void SetOnCameraMoveStartedListener(IOnCameraMoveStartedListener listener)
        {
            CameraMoveStartedListener = listener;
        }

        public void SetOnMapClickListener(IOnMapClickListener listener)
        {
            MapClickListener = listener;
        }

        public void SetOnMapLongClickListener(IOnMapLongClickListener listener)
        {
            MapLongClickListener = listener;
        }

        public void SetOnMarkerClickListener(IOnMarkerClickListener listener)
        {
            MarkerClickListener = listener;
        }

        public void SetOnMarkerDragListener(IOnMarkerDragListener listener)
        {
            MarkerDragListener = listener;
        }

        public void SetOnMyLocationButtonClickListener(IOnMyLocationButtonClickListener listener)
        {
            MyLocationButtonClickListener = listener;
        }

        public void SetOnMyLocationClickListener(IOnMyLocationClickListener listener)
        {
            MyLocationClickListener = listener;
        }

        /// <summary>The map has nothing to load: the callback is told it is loaded, after the current work.</summary>
        public void SetOnMapLoadedCallback(IOnMapLoadedCallback callback)
        {
            Host.UiThread.Post(callback.OnMapLoaded);
        }

        /// <summary>A tap on the map at that place (the phone's way to use the map).</summary>
        public void PerformMapClick(LatLng point)
        {
            MapClickListener?.OnMapClick(point);
        }

        /// <summary>A finger held on the map at that place.</summary>
        public void PerformMapLongClick(LatLng point)
        {
            MapLongClickListener?.OnMapLongClick(point);
        }

        public interface IOnCameraMoveStartedListener
        {
            void OnCameraMoveStarted(int reason);
        }

        public interface IOnMapClickListener
        {
            void OnMapClick(LatLng point);
        }

        public interface IOnMapLoadedCallback
        {
            void OnMapLoaded();
        }

        public interface IOnMapLongClickListener
        {
            void OnMapLongClick(LatLng point);
        }

        public interface IOnMarkerClickListener
        {
            bool OnMarkerClick(Marker marker);
        }

        public interface IOnMarkerDragListener
        {
            void OnMarkerDrag(Marker marker);
            void OnMarkerDragEnd(Marker marker);
            void OnMarkerDragStart(Marker marker);
        }

        public interface IOnMyLocationButtonClickListener
        {
            bool OnMyLocationButtonClick();
        }

        public interface IOnMyLocationClickListener
        {
            void OnMyLocationClick(Android.Locations.Location location);
        }

        public static class OnCameraMoveStartedListener
        {
            public const int ReasonGestureConst = 1;
            public const int ReasonApiAnimationConst = 2;
        }
    }

    /// <summary>A map fragment: no view of its own to speak of; its map is handed to the callback after the current work.</summary>
    public class SupportMapFragment : Fragment
    {
        private readonly GoogleMap m_map = new GoogleMap();

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            Host.UiThread.Post(() => callback.OnMapReady(m_map));
        }
    }
}
