/*
 * Checks authentication when started, opens the login screen if the token is not authenticated,
 * and then closes itself without ever showing its own window.
 */
using QuanoLin.Mobile.Infrastructure;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

using Android.OS;
using Android.Views;
using Android.App;
using Android.Widget;

namespace QuanoLin.Mobile
{
    /// <summary>
    /// A NoDisplay theme requires finishing before the activity resumes, which OnStart does.
    /// </summary>
    [Activity(Theme = "@android:style/Theme.NoDisplay")]
    public class LauncherActivity : FragmentActivityBase
    {
        protected override void OnStart()
        {
            base.OnStart();
            if (!AppState.AuthToken.Authenticated)
            {
                var intent = new global::Android.Content.Intent(this, typeof(LoginActivity));
                this.StartActivity(intent);
            }
            // Runs on both paths, so the launcher never remains on the back stack.
            this.Finish();
        }

    }//LauncherActivity
}//ns
