// Stand-in for PCLCrypto.Resource (the PCLCrypto package's Android resource designer): the two string ids the app's
// Resource.UpdateIdValues copies into it.
namespace PCLCrypto
{
    public partial class Resource
    {
        public partial class String
        {
            public static int ApplicationName = 0;
            public static int Hello = 0;
        }
    }
}
