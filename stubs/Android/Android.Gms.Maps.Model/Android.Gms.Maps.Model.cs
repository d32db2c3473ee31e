// Stand-in for Android.Gms.Maps.Model (Google Maps for Android): positions, markers and circles, kept as values.
namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            // Kept as given here; Google Maps clamps latitude to -90..90 and wraps longitude into
            // -180..180.
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public override string ToString()
        {
            return "lat/lng: (" + Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
        }
    }

    public sealed class LatLngBounds : Java.Lang.Object
    {
        public LatLngBounds(LatLng southwest, LatLng northeast)
        {
            Southwest = southwest;
            Northeast = northeast;
        }

        public LatLng Southwest { get; }

        public LatLng Northeast { get; }

        public sealed class Builder : Java.Lang.Object
        {
            private double m_south = double.MaxValue;
            private double m_west = double.MaxValue;
            private double m_north = double.MinValue;
            private double m_east = double.MinValue;

            public Builder Include(LatLng point)
            {
                m_south = System.Math.Min(m_south, point.Latitude);
                m_north = System.Math.Max(m_north, point.Latitude);
                // Plain min and max, so points on either side of the 180th meridian span the whole
                // globe; Google Maps takes the narrower span across it.
                m_west = System.Math.Min(m_west, point.Longitude);
                m_east = System.Math.Max(m_east, point.Longitude);
                return this;
            }

            public LatLngBounds Build()
            {
                // With no point included, this builds corners from MaxValue and MinValue; Google
                // Maps throws instead.
                return new LatLngBounds(new LatLng(m_south, m_west), new LatLng(m_north, m_east));
            }
        }
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        internal LatLng PositionValue { get; private set; }
        internal string TitleValue { get; private set; }
        internal bool DraggableValue { get; private set; }

        public MarkerOptions SetPosition(LatLng position)
        {
            PositionValue = position;
            return this;
        }

        public MarkerOptions SetTitle(string title)
        {
            TitleValue = title;
            return this;
        }

        public MarkerOptions Draggable(bool draggable)
        {
            DraggableValue = draggable;
            return this;
        }
    }

    public sealed class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions options)
        {
            Position = options.PositionValue;
            Title = options.TitleValue;
            Draggable = options.DraggableValue;
        }

        public LatLng Position { get; set; }

        public string Title { get; set; }

        public bool Draggable { get; set; }

        internal bool Removed { get; private set; }

        public void Remove()
        {
            Removed = true;
        }
    }

    public sealed class CircleOptions : Java.Lang.Object
    {
        internal LatLng CenterValue { get; private set; }
        internal double RadiusValue { get; private set; }
        internal int FillColorValue { get; private set; }
        internal int StrokeColorValue { get; private set; }

        public CircleOptions InvokeCenter(LatLng center)
        {
            CenterValue = center;
            return this;
        }

        public CircleOptions InvokeRadius(double radius)
        {
            RadiusValue = radius;
            return this;
        }

        public CircleOptions InvokeFillColor(int color)
        {
            FillColorValue = color;
            return this;
        }

        public CircleOptions InvokeStrokeColor(int color)
        {
            StrokeColorValue = color;
            return this;
        }

        public CircleOptions InvokeStrokeWidth(float width)
        {
            // The width is ignored here; Google Maps keeps it as the circle's stroke width.
            return this;
        }
    }

    public sealed class Circle : Java.Lang.Object
    {
        internal Circle(CircleOptions options)
        {
            Center = options.CenterValue;
            Radius = options.RadiusValue;
            FillColor = options.FillColorValue;
            StrokeColor = options.StrokeColorValue;
        }

        public LatLng Center { get; set; }

        public double Radius { get; set; }

        public int FillColor { get; set; }

        public int StrokeColor { get; set; }

        internal bool Removed { get; private set; }

        public void Remove()
        {
            Removed = true;
        }
    }
}
