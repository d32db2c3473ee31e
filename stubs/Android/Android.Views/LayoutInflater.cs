// Stand-in for Android.Views.LayoutInflater (Android platform): builds views from the app's layout file of an id
// (see QuanoLin.AndroidStandIn.LayoutLoader).
using Android.Content;
using QuanoLin.AndroidStandIn;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        internal LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            return LayoutLoader.Inflate(Context, resource, root, attachToRoot);
        }
    }
}
