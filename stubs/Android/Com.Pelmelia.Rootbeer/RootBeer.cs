// Stand-in for Com.Pelmelia.Rootbeer.RootBeer (the RootBeer root-detection library): the stand-in phone is not rooted,
// so every check finds nothing. The app's own crack detection stays as it is.
using Android.Content;

namespace Com.Pelmelia.Rootbeer
{
    public class RootBeer : Java.Lang.Object
    {
        public RootBeer(Context context)
        {
        }

        public bool IsRooted
        {
            get { return false; }
        }

        public bool CheckForBusyBoxBinary() { return false; }
        public bool CheckForDangerousProps() { return false; }
        public bool CheckForMagiskBinary() { return false; }
        public bool CheckForRWPaths() { return false; }
        public bool CheckForRootNative() { return false; }
        public bool CheckForSuBinary() { return false; }
        public bool CheckSuExists() { return false; }
        public bool DetectPotentiallyDangerousApps() { return false; }
        public bool DetectRootCloakingApps() { return false; }
        public bool DetectRootManagementApps() { return false; }
        public bool DetectTestKeys() { return false; }
    }
}
