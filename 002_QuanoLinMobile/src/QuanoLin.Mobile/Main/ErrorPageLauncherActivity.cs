/*
 * Runs as an invisible activity that passes fault details from its own launch intent on to
 * ErrorPageActivity and then closes right away. Each extra is copied under the same key. Missing
 * booleans become false, and a missing index or multiplicity becomes -1. When the app has no
 * authenticated token, it also tells the error page to launch the app on back press. It overrides
 * the authentication requirement so it can start without a login.
 */
using Android.App;
using Android.Content;
using Android.OS;
using QuanoLin.Mobile.Infrastructure;

namespace QuanoLin.Mobile 
{
  [Activity(Theme="@android:style/Theme.NoDisplay")]
  public class ErrorPageLauncherActivity : FragmentActivityBase
  {
    public class IntentKeys
    {
      public const string GatewayId = "GatewayId";
      public const string Description = "Description";
      public const string FaultCode = "FaultCode";
      public const string IsBlocking = "IsBlocking";
      public const string IsResettable = "IsResettable";
      public const string FaultIndex = "FaultIndex";
      public const string Multiplicity = "Multiplicity";
    }

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);

      // Absent string extras come back as null and are forwarded as null.
      var gatewayId = Intent.GetStringExtra(IntentKeys.GatewayId);
      var faultDescription = Intent.GetStringExtra(IntentKeys.Description);
      var faultCode = Intent.GetStringExtra(IntentKeys.FaultCode);
      var isBlockingFault = Intent.GetBooleanExtra(IntentKeys.IsBlocking, false);
      var isResettableFault = Intent.GetBooleanExtra(IntentKeys.IsResettable, false);
      // -1 marks a missing fault index or multiplicity and is passed through unchanged.
      var faultIndex = Intent.GetIntExtra(IntentKeys.FaultIndex, -1);
      var multiplicity = Intent.GetIntExtra(IntentKeys.Multiplicity, -1);
      var errorPageIntent = new Intent(this, typeof(ErrorPageActivity));

      // The keys are this class's own IntentKeys, so the forward only works if ErrorPageActivity
      // reads the same key strings.
      errorPageIntent.PutExtra(IntentKeys.GatewayId, gatewayId);
      errorPageIntent.PutExtra(IntentKeys.Description, faultDescription);
      errorPageIntent.PutExtra(IntentKeys.FaultCode, faultCode);
      errorPageIntent.PutExtra(IntentKeys.IsBlocking, isBlockingFault);
      errorPageIntent.PutExtra(IntentKeys.IsResettable, isResettableFault);
      errorPageIntent.PutExtra(IntentKeys.FaultIndex, faultIndex);
      errorPageIntent.PutExtra(IntentKeys.Multiplicity, multiplicity);

      // Check if FAULT is outside APP or not
      if (!AppState.AuthToken.Authenticated)
        errorPageIntent.PutExtra(ErrorPageActivity.IntentKeys.LaunchAppOnBackPressed, true);

      // A Theme.NoDisplay activity must finish before OnResume completes, so both the forward and
      // Finish happen inside OnCreate.
      StartActivity(errorPageIntent);

      // Don't add launch animation as this activity has no display
      Finish();
    }

    protected override bool _RequiresAuthentication => false; // Don't login on startup. FAULT PAGE has special login management
  }
}
