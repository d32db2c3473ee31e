/*
 * Shows a dialog that copies the time plans of a chosen scenario into the caller's plans, either
 * into every day of a weekly plan or into a single day's plan. Callers build it through one of the
 * two Create factories, which pick the mode and register the dialog as its own cancel listener.
 * OnCreate lays the dialog out at the top of the screen, then adds a row for each user-defined
 * scenario beside the two built-in buttons. Every scenario button shares one click handler that
 * looks the scenario up by the button's Tag, copies its plan, sets OkPressed and dismisses; a
 * cancel leaves OkPressed false and disposes the dialog.
 */
using System;
using BrineNex.Common.TimeProg;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Entities.Repos;
using QuanoLin.Mobile.Infrastructure;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.SlpTimeProgramming
{
	public class ScenariosDialog : AlertDialog, IDialogInterfaceOnCancelListener
	{
		#region .ctor and factory method

		private readonly int m_top;
		private readonly int m_btnHeigth;
		private readonly Boolean m_weekContext;
		private readonly WeeklyPlan m_weeklyPlan;
		private readonly DailyPlan m_dailyPlan;
		private readonly DayOfWeek? m_dayOfWeek;
		private readonly Activity m_activity;
		/// <summary>
		/// The database is reached through Value at each use: by OnCreate, by the click handler and
		/// by the delete icons.
		/// </summary>
		private readonly Injectable<IDatabase> m_database = new Injectable<IDatabase>();

		private ScenariosDialog( Activity activity, Context context, int top, int btnHeigth, WeeklyPlan weeklyPlan ) : base( context )
		{
			Check.That<PreCondition>().WithId( "181025121728" ).IsNotNull( context );
			Check.That<PreCondition>().WithId( "181025121734" ).IsNotNull( weeklyPlan );

			// This flag only chooses which header is shown; the click handler picks the mode by
			// checking m_dailyPlan for null instead.
			m_weekContext = true;
			m_top         = top;
			m_btnHeigth   = btnHeigth;
			m_weeklyPlan  = weeklyPlan;
			m_activity    = activity;
		}

		private ScenariosDialog( Activity activity, Context context, int top, int btnHeigth, DailyPlan dailyPlan, DayOfWeek dayOfWeek ) : base( context )
		{
			Check.That<PreCondition>().WithId( "181025121741" ).IsNotNull( context );
			Check.That<PreCondition>().WithId( "181025121752" ).IsNotNull( dailyPlan );

			m_weekContext = false;
			m_top         = top;
			m_btnHeigth   = btnHeigth;
			m_dailyPlan   = dailyPlan;
			m_dayOfWeek   = dayOfWeek;
			m_activity    = activity;
		}

		protected override void OnCreate( Bundle bundle )
		{
			base.OnCreate( bundle );
			SetContentView( Resource.Layout.SlpScenariosDialog );

			var header = FindViewById<TextView>( Resource.Id.dialog_title );
			var slpsHeader = FindViewById<TextView>( Resource.Id.dialog_slps_title );

			var btnDaily   = FindViewById<Button>( Resource.Id.btnDaily );
			var btnNight   = FindViewById<Button>( Resource.Id.btnNight );

			// Tags are the keys passed to SlpScenarios.Get: the built-in buttons use these fixed
			// strings, while user-defined buttons use the scenario name.
			btnDaily.Tag = "__Daily__";
			btnNight.Tag = "__Night__";
			if (m_weekContext)
			{
				header.Visibility     = ViewStates.Visible;
				slpsHeader.Visibility = ViewStates.Gone;
			}
			else
			{
				header.Visibility     = ViewStates.Gone;
				slpsHeader.Visibility = ViewStates.Visible;
			}

			FontManager.Current.SetTypeface(header);
			FontManager.Current.SetTypeface(slpsHeader);
			FontManager.Current.SetTypeface(btnDaily);
			FontManager.Current.SetTypeface(btnNight);

			btnDaily.Click += _Handle_Button_Click;
			btnNight.Click += _Handle_Button_Click;

			// The window is made full width and anchored to the top, so the container height set
			// below decides how far down it reaches.
			var lp = new WindowManagerLayoutParams();
			lp.CopyFrom( Window.Attributes );
			lp.Width   = ViewGroup.LayoutParams.MatchParent;
			lp.Gravity = GravityFlags.Top;
			Window.Attributes = lp;

			var container = FindViewById<LinearLayout>( Resource.Id.mainContainer );
			var parent    = new FrameLayout.LayoutParams( container.LayoutParameters );
			var metrics   = new DisplayMetrics();
			m_activity.WindowManager.DefaultDisplay.GetMetrics( metrics );
			// ScaledDensity is cast to an integer before multiplying, so the fraction is dropped:
			// with m_top 800 and density 2 the height is 750, and with density 1.5 only 25 pixels
			// are subtracted, giving 775.
			parent.Height = m_top - (25 * (Int32) metrics.ScaledDensity);
			container.LayoutParameters = parent;

			var slpsScenariosContainer = FindViewById<LinearLayout>( Resource.Id.slpsScenariosContainer );

			// Builds one button-and-delete row per user-defined scenario, in the order the
			// repository returns them.
			var slpScenarios = m_database.Value.SlpScenarios.UserDefined();
			foreach (var slpScenario in slpScenarios)
			{
				_CreateUserDefinedScenarioButton( slpScenario.Name, slpsScenariosContainer );
			}
		}

		private void _Handle_Button_Click( Object sender, EventArgs e )
		{
			var btn          = (Button)sender;
			var scenarioType = btn.Tag.ToString();
			var scenario     = m_database.Value.SlpScenarios.Get( scenarioType );

			// Weekly mode: each day of the caller's weekly plan is replaced with that day's plan
			// from the scenario.
			if (m_dailyPlan == null)
			{
				// Copy to all days of week the same scenario
				foreach (var day in EnumHelper<DayOfWeek>.Values)
					m_weeklyPlan[day] = scenario.WeeklyPlan[day];
			}
			else
			{
				// The daily constructor always sets m_dayOfWeek together with m_dailyPlan, so
				// Value is only read once the assertion has passed.
				Check.That<Assertion>().WithId( "181025121803" ).IsNotNull( m_dayOfWeek );
				m_dailyPlan.CopyFrom( scenario.WeeklyPlan[m_dayOfWeek.Value] );
			}

			// This is the only place OkPressed becomes true, so a caller can tell a chosen
			// scenario apart from a cancel.
			OkPressed = true;
			Dismiss();
		}

		internal static ScenariosDialog Create( Activity activity, Context context, int top, int btnHeigth, WeeklyPlan weekPlan )
		{
			Check.That<PreCondition>().WithId( "181025121809" ).IsNotNull( context );
			Check.That<PreCondition>().WithId( "181025121817" ).IsNotNull( weekPlan );

			var weekDialog = new ScenariosDialog( activity, context, top, btnHeigth, weekPlan );
			// Both factories apply the same cancel settings and pass the dialog as its own cancel
			// listener, so a cancel reaches OnCancel below.
			weekDialog.SetCancelable( false );
			weekDialog.SetCanceledOnTouchOutside( true );
			weekDialog.SetOnCancelListener( weekDialog );

			return weekDialog;
		}

		internal static ScenariosDialog Create( Activity activity, Context context, int top, int btnHeigth, DailyPlan dailyPlan, DayOfWeek dayOfWeek )
		{
			Check.That<PreCondition>().WithId( "181025121824" ).IsNotNull( context );
			Check.That<PreCondition>().WithId( "181025121830" ).IsNotNull( dailyPlan );

			var weekDialog = new ScenariosDialog( activity, context, top, btnHeigth, dailyPlan, dayOfWeek );
			weekDialog.SetCancelable( false );
			weekDialog.SetCanceledOnTouchOutside( true );
			weekDialog.SetOnCancelListener( weekDialog );

			return weekDialog;
		}

		private void _CreateUserDefinedScenarioButton( String scenarioName, ViewGroup containerView )
		{
			var displayMetrics = new DisplayMetrics();
			m_activity.WindowManager.DefaultDisplay.GetMetrics( displayMetrics );
			// Pixel sizes use the truncated density: with ScaledDensity 3 the delete icon is 90
			// pixels square, its top margin 24 and the outer margin 15.
			var sizeDelete = 30 * (Int32) displayMetrics.ScaledDensity;
			var topDelete = 8 * (Int32) displayMetrics.ScaledDensity;
			var extMargin = 5 * (Int32) displayMetrics.ScaledDensity;

			var myRelativeLayout = new RelativeLayout( Context );
			var relativeLayoutParameters = new LinearLayout.LayoutParams( ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent );
			myRelativeLayout.LayoutParameters = relativeLayoutParameters;
			myRelativeLayout.SetGravity( GravityFlags.Center );

			var btn = new Button( Context );
			var btnParameters = new RelativeLayout.LayoutParams( ViewGroup.LayoutParams.MatchParent, 48 * (Int32) displayMetrics.ScaledDensity );
			btnParameters.SetMargins( extMargin, extMargin, extMargin, extMargin );
			btn.LayoutParameters = btnParameters;
			btn.Gravity = GravityFlags.Center;
			btn.SetTextSize( ComplexUnitType.Dip, 12f );
			btn.SetBackgroundDrawable( Context.Resources.GetDrawable( Resource.Drawable.alert_button) );
			btn.SetPadding( extMargin, extMargin, extMargin, extMargin );
			btn.SetTypeface( null, TypefaceStyle.Bold );
			btn.Text = scenarioName;
			btn.SetTextColor( Color.ParseColor( "#ffffff" ) );
			btn.Click += _Handle_Button_Click;
			btn.Tag = scenarioName;
			// The scenario button is index 0 and the delete icon index 1, so the icon, aligned to
			// the parent's right, is drawn over the button.
			myRelativeLayout.AddView( btn, 0 );

			var deleteBtn = new ImageView( Context );
			var deleteBtnParameters = new RelativeLayout.LayoutParams( sizeDelete, sizeDelete );
			deleteBtnParameters.SetMargins( 0, topDelete, extMargin, 0 );
			deleteBtnParameters.AddRule( LayoutRules.AlignParentRight );
			deleteBtnParameters.AddRule( LayoutRules.CenterVertical );
			deleteBtn.LayoutParameters = deleteBtnParameters;
			deleteBtn.SetImageResource( Resource.Drawable.Delete );
			deleteBtn.Click += (s, e) =>
			{
				// The row leaves the screen only when the repository reports that it removed the
				// scenario; a failed removal leaves the row in place.
				if (!m_database.Value.SlpScenarios.Remove( scenarioName ))
					return;

				var container = FindViewById<LinearLayout>( Resource.Id.slpsScenariosContainer );
				container.RemoveView( myRelativeLayout );
			};

			myRelativeLayout.AddView( deleteBtn, 1 );

			containerView.AddView( myRelativeLayout );
		}

		void IDialogInterfaceOnCancelListener.OnCancel( IDialogInterface dialog )
		{
			// A cancel disposes the dialog without touching any plan.
			Dispose( true );
		}

		#endregion

		/// <summary>
		/// Stays false unless a scenario button was clicked before the dialog closed.
		/// </summary>
		public Boolean OkPressed { get; private set; }
	}
}
