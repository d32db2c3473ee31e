/*
 * Supplies the app's identity: a fixed identifier string, and a version string read from the
 * executing assembly's name. Both are set once, in the constructor.
 */
using System.Reflection;
using QuanoLin.Mobile.Core.Infrastructure;

namespace QuanoLin.Mobile.Infrastructure
{
    public class AppInfo : IAppInfo
    {
        #region Constructor
        public AppInfo()
        {
            Id         = "com.calvidex.velis";
            
            Version    = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        #endregion

        #region Public properties
        public string Id { get; }

        public string Version { get; }
        #endregion
    }
}
