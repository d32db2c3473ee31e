using Android.App;

using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// The splash screen is the launcher activity itself (its splash theme): it stays until the next screen is started
    /// </summary>
    public static class SplashScreen
    {
        /// <summary>
        /// Hides the splash screen once the next screen is started: the launcher activity is finished
        /// </summary>
        public static void Hide(Activity launcherActivity)
        {
            Check.That<PreCondition>().WithId("261210184701").IsNotNull(launcherActivity);

            if (!launcherActivity.IsFinishing)
            {
                launcherActivity.Finish();
            }
        }
    }
}
