/*
 * Lets the user pick one temperature value and hands it back to the activity that started it.
 * Every input comes from the launching Intent's extras: the value being edited, the economy and
 * comfort temperatures, and two flags. OnCreate shows both temperatures as labels, highlights one
 * of them and sets a matching title. It then hosts a TemperatureListFragment built from
 * EditingTemp. When OnItemSelected runs through the IItemSelectedListener<double> interface, the
 * picked value goes back under IntentKeys.Result with Result.Ok and the activity finishes.
 */
using Android.Graphics;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content.PM;
using QuanoLin.Mobile.Infrastructure;
using QuanoLin.Mobile.Entities;
namespace QuanoLin.Mobile.SlpTimeProgramming
{
	[Activity(Theme = "@style/Theme.Default", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ProgTempTuningActivity : FragmentActivityBase, IItemSelectedListener<double>, IActivity
	{
		/// <summary>
		/// Extra names shared with callers: a caller must store its inputs under these keys and
		/// reads the picked double back from Result.
		/// </summary>
		public class IntentKeys
		{
			public const string EditingTemp = "EditingTemp";
			public const string EconomyTemp = "EconomyTemp";
			public const string ComfortTemp = "ComfortTemp";
			public const string IsEconomyTemp = "IsEconomyTemp";
			public const string HideEconomyTemp = "HideEconomyTemp";
			public const string Result = "Result";
		}

		/// <summary>
		/// Every property below reads the Intent again on each access; nothing is cached in fields.
		/// </summary>
		public NumericVariable EditingTemp
		{
			get { return this.Intent.GetNumericVariable(IntentKeys.EditingTemp); }
		}

		public bool IsEconomyTemp
		{
			get{ return Intent.GetBooleanExtra(IntentKeys.IsEconomyTemp, false); }
		}

		public bool HideEconomyTemp
		{
			get { return Intent.GetBooleanExtra(IntentKeys.HideEconomyTemp, false); }
		}

		/// <summary>
		/// A missing extra yields the default -1, which becomes decimal -1 and is formatted in
		/// OnCreate like any real value; a NaN or infinite double would make the decimal cast throw
		/// OverflowException.
		/// </summary>
		public decimal EconomyTemp
		{
			get { return (decimal)Intent.GetDoubleExtra(IntentKeys.EconomyTemp, -1); }
		}
		
		public decimal ComfortTemp
		{
			get { return (decimal)Intent.GetDoubleExtra(IntentKeys.ComfortTemp, -1); }
		}

		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.temperature_list_dialog_custom_title);

			FindViewById<ImageView>(Resource.Id.topbar_backArrow)
				.Click += ((o, e) => OnBackPressed());
			
			var economyLabel = FindViewById<TextView>(Resource.Id.econ_label);
			var comfortLabel = FindViewById<TextView>(Resource.Id.comfort_label);
			// Invisible rather than Gone, so the label keeps its place in the layout, and its text
			// is still set below.
			if (HideEconomyTemp) 
			{
				economyLabel.Visibility = ViewStates.Invisible;
			}
			
			var title = FindViewById<TextView>(Resource.Id.temperatureListDialog_titleText);
			var transaction = SupportFragmentManager.BeginTransaction();

			comfortLabel.Text = UIHelper.FormatTemperature(ComfortTemp);
			economyLabel.Text = UIHelper.FormatTemperature(EconomyTemp);

			// The two branches swap the highlight: the edited temperature's label gets the
			// indicator background and the other label the grey, indicator-free look, and the
			// title names the temperature being edited.
			if (IsEconomyTemp)
			{
				comfortLabel.SetTextColor(Resources.GetColor(Resource.Color.dark_grey));
				comfortLabel.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.no_tabbar_indicator));
				economyLabel.SetTextColor(Color.White);
				economyLabel.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.tabbar_indicator));
				
				title.Text = Resources.GetText(Resource.String._prog_timeprog_temperature_economy);
			}
			else
			{
				economyLabel.SetTextColor(Resources.GetColor(Resource.Color.dark_grey));
				economyLabel.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.no_tabbar_indicator));
				// In comfort mode the comfort label gets a fixed parsed colour and a rounded
				// background instead of white text on the indicator drawable.
				comfortLabel.SetTextColor(Color.ParseColor("#576066"));
				comfortLabel.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.no_tabbar_indicator_rounded));
				title.Text = Resources.GetText(Resource.String._prog_timeprog_temperature_comfort);
			}

			// The transaction begun above is only committed here; the Commit call is asynchronous,
			// so the fragment is attached after OnCreate returns.
			transaction.Add(Resource.Id.temperatureListDialog_container, TemperatureListFragment.NewInstance(EditingTemp));
			transaction.Commit();
			
			FontManager.SetTypeface(economyLabel);
			FontManager.SetTypeface(comfortLabel);
		}

		#region IItemSelectedListener<double> Members
		/// <summary>
		/// Explicit interface implementation, reachable only through an
		/// IItemSelectedListener&lt;double&gt; reference. SetResult must come before Finish so the
		/// caller receives the value.
		/// </summary>
		void IItemSelectedListener<double>.OnItemSelected(object sender, double item)
		{
			var intent = new Android.Content.Intent();
			intent.PutExtra(IntentKeys.Result, item);
			SetResult(Result.Ok, intent);
			Finish();
		}
		#endregion

		#region IActivity Members
		/// <summary>
		/// The new modifier hides the base method of the same shape; both IActivity members just
		/// forward to the base class helpers.
		/// </summary>
		public new void StartActivityForResult<TActivity>(System.Action<Result, Android.Content.Intent, Android.App.Activity> action) where TActivity : Activity
		{
			base._StartActivityForResult<TActivity>(action);
		}
		
		public void StartActivityForResult(Android.Content.Intent intent, System.Action<Result, Android.Content.Intent, Android.App.Activity> action)
		{
			base._StartActivityForResult(intent, action);
		}
		#endregion
	}
}
