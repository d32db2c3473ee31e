/*
 * Asks the user for a scenario name. The save button returns the trimmed text under
 * IntentKeys.ScenarioName with Result.Ok. If the name is blank, the activity finishes without
 * setting a result, so the caller gets Android's default canceled result.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
	[Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
	public class SaveScenarioActivity : FragmentActivityBase
	{
		public class IntentKeys
		{
			public const string ScenarioName = "ScenarioName";
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			SetContentView(Resource.Layout.save_scenario);

			FindViewById<ImageView>(Resource.Id.topbar_backArrow)
				.Click += ((o, e) => OnBackPressed());

			FontManager.SetTypefaceRecursive(FindViewById<View>(Resource.Id.saveScenarioView));
			
			FindViewById<Button>(Resource.Id.saveScenarioView_saveButton).Click += _Handle_ButtonEdit_Click;

			// The name field always starts empty when the activity is created.
			FindViewById<EditText>(Resource.Id.saveScenarioView_nameEdit).Text = string.Empty;
		}

		void _Handle_ButtonEdit_Click(object sender, System.EventArgs e)
		{
			var scenarioName = _ScenarioName();

			// An empty or whitespace-only name closes the screen without sending anything back.
			if (scenarioName.IsNullOrBlank())
			{
				Finish();
			}
			else
			{
				var intent = new Intent();
				intent.PutExtra(IntentKeys.ScenarioName, scenarioName);
				SetResult(Result.Ok, intent);
				Finish();
			}
		}

		string _ScenarioName()
		{
			// Trim removes leading and trailing whitespace, so "  Home " is returned as "Home".
			return this.FindViewById<EditText>(Resource.Id.saveScenarioView_nameEdit).Text.Trim();
		}
	}
}
