using Android.OS;
using Android.Support.V4.App;
using UtilsLite.Patterns;

namespace UtilsLite
{
    /// <summary>
    /// Fragments made with their arguments as an object: the object goes into the fragment's arguments bundle as a
    /// string of the injected serializer (UtilsLite.Droid.FragmentHelper.ISerializer), and the fragment reads it back.
    /// </summary>
    public static class FragmentHelper
    {
        #region Fields

        private const string k_argsKey = "UtilsLite.FragmentHelper.Args";

        private static readonly Injectable<global::UtilsLite.Droid.FragmentHelper.ISerializer> ms_serializer = new Injectable<global::UtilsLite.Droid.FragmentHelper.ISerializer>();

        #endregion

        /// <summary>
        /// A new fragment with the arguments.
        /// </summary>
        public static TFragment NewInstance<TFragment>(object args) where TFragment : Fragment, new()
        {
            var bundle = new Bundle();
            bundle.PutString(k_argsKey, ms_serializer._.SerializeObject(args));

            var fragment = new TFragment();
            fragment.Arguments = bundle;
            return fragment;
        }

        /// <summary>
        /// The arguments the fragment was made with by <see cref="NewInstance{TFragment}"/>, or null.
        /// </summary>
        public static TArgs Arguments<TArgs>(this Fragment fragment) where TArgs : class
        {
            var bundle = fragment.Arguments;
            if (bundle == null || !bundle.ContainsKey(k_argsKey))
            {
                return null;
            }

            return (TArgs)ms_serializer._.DeserializeObject(bundle.GetString(k_argsKey), typeof(TArgs));
        }
    }
}
