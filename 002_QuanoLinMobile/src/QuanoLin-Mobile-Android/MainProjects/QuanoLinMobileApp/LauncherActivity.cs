using QuanoLin.Viewers.Android.QuanoLinMobileApp.DialogFragments;
using QuanoLin.Mobile.DialogFragments;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Modules;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

using Android.OS;
using Android.Views;
using Android.App;
using Android.Widget;
using QuanoLin.Mobile.Core.Presenters;
using QuanoLin.Mobile.Presentation.Presenters;

namespace QuanoLin.Mobile
{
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
            this.Finish();
        }

    }//LauncherActivity
}//ns
