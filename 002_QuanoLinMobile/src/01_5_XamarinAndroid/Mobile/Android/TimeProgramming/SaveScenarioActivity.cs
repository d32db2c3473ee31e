/*
 * Saves the weekly plan passed to this activity as a user-defined scenario, under either an
 * existing scenario name or a newly typed one. OnCreate lists the stored user-defined scenarios as
 * buttons sorted by name, then loads the plan from a temp-data handle whose key arrives as an
 * intent extra. Both save paths pass the same plan to the injected database's AddOrUpdate and set
 * Result.Ok before finishing. Cancel, close and a blank typed name finish without setting a
 * result.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using QuanoLin.Common.TimeProg;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using UtilsLite;
using UtilsLite.Extensions;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.TimeProgramming
{
	[Activity (Theme = "@style/Theme.Transparent")]
	public class SaveScenarioActivity : FragmentActivityBase
	{
		public class IntentKeys
		{
			/// <summary>
			/// Intent extra holding the string key of the temp-data handle that carries the plan.
			/// </summary>
			public const string WeeklyPlan = "WeeklyPlan";
		}

		private WeeklyPlan m_weeklyPlan;

		/// <summary>
		/// Set only by tapping a listed scenario; Done falls back to the typed text when it is
		/// still blank.
		/// </summary>
		private string m_scenarioName;

		private readonly Injectable<IDatabase> m_database = new Injectable<IDatabase> ();

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.SaveProgrammingScenario);
			FontManager.SetTypefaceRecursive (FindViewById (Resource.Id.SaveScenarioLayout));

			FindViewById<Button> (Resource.Id.doneBtn).Click += _Handle_DoneButton_Click;

			FindViewById<Button> (Resource.Id.cancelBtn).Click += _Handle_CancelButton_Click;


			FindViewById<Button> (Resource.Id.btnAdd).Click += _Handle_AddButton_Click;

			FindViewById (Resource.Id.btnCloseActivity).Click += (sender, e) => {
				Finish ();
			};

			LinearLayout layout = FindViewById<LinearLayout>(Resource.Id.ActionButtonContainerLayout);

			// Each button's text and tag are both the scenario name, and the tag becomes the saved
			// name on tap.
			foreach (var item in m_database.Value.Scenarios.UserDefined().OrderBy(s=>s.Name))
				_AddNewScenarioButton(layout, item.Name, item.Name);

			// The extra string is cast to a handle, read once, and disposed by the using block.
			using (var handle = (TempDataRegistry.Handle<WeeklyPlan>)(Intent.GetStringExtra(IntentKeys.WeeklyPlan)))
				m_weeklyPlan = handle.GetObject();
		}

		private void _SetVisibleOkCancelButtons(bool flag)
		{
			//if the view was fill_parent, the android use the default height for show the button, but it would be empty. Thus must be set with 0.
			FindViewById<LinearLayout>(Resource.Id.SaveScenarioButtonsLayout).Visibility = flag ? ViewStates.Visible : ViewStates.Gone;                                  // <-- layout1-linear with Ok and Cancel buttons
			// Gives the scroll view a bottom of 43 while the Ok and Cancel row is shown, and 0
			// otherwise.
			FindViewById<ScrollView> (Resource.Id.scrollView1).Layout (0, 0, 0, flag ? 43 : 0); // <-- scrollview with the name of all scenario available
		}

		private void _AddNewScenarioButton (ViewGroup viewContainer, string text, string id)
		{
			LinearLayout s = new LinearLayout (this);
			LayoutInflater.Inflate (Resource.Layout.SaveProgrammingScenario_Element, s);
			Button button = s.FindViewById<Button> (Resource.Id.EnergySaveButton);
			button.Text = text;
			button.Tag = id;

			// Converts 30 density-independent units to pixels, so density 2.0 gives 60.
			var h = (int)(30 * Resources.DisplayMetrics.Density);
			button.SetHeight (h);

			button.Click += _Handle_ScenarioButtons_Click;
			viewContainer.AddView (s);
		}

		private void _Handle_ScenarioButtons_Click (object sender, EventArgs e)
		{
			var button = (Button)sender;
			// The tag holds the name set in _AddNewScenarioButton.
			m_scenarioName = button.Tag.ToString ();
			m_database.Value.Scenarios.AddOrUpdate (new Scenario
			                                        {
				Name = m_scenarioName,
				WeeklyPlan = m_weeklyPlan,
				UserDefined = true
			});
			SetResult (Result.Ok);
			Finish ();
		}

		private void _Handle_AddButton_Click (object sender, EventArgs e)
		{
			// Swaps the add button for the name field and opens the soft keyboard on it.
			FindViewById<Button> (Resource.Id.btnAdd).Visibility = ViewStates.Gone;

			var editText = FindViewById<EditText> (Resource.Id.TextLine);
			editText.Visibility = ViewStates.Visible;
			editText.RequestFocus ();
			var inputManger = (InputMethodManager)GetSystemService (InputMethodService);
			inputManger.ShowSoftInput (editText, ShowFlags.Implicit);

			_SetVisibleOkCancelButtons(true);
		}

		private void _Handle_CancelButton_Click (object sender, EventArgs e)
		{
			Finish ();
		}

		private void _Handle_DoneButton_Click (object sender, EventArgs e)
		{
			// The typed name is trimmed, and whitespace-only input leaves the name unset.
			if (m_scenarioName.IsNullOrBlank(true))
			{
				string manualName = FindViewById<EditText>(Resource.Id.TextLine).Text.Trim();
				if (!manualName.IsNullOrBlank())
					m_scenarioName = manualName;
			}

			// With no usable name, nothing is saved and the activity finishes with no Ok result.
			if (!m_scenarioName.IsNullOrBlank())
			{
				m_database.Value.Scenarios.AddOrUpdate(new Scenario
													   {
					Name = m_scenarioName,
					WeeklyPlan = m_weeklyPlan,
					UserDefined = true
				});
				SetResult(Result.Ok);
			}
			Finish ();
		}
	}
}
