/*
 * Shows the gateway registration step of a Wi-Fi setup wizard and keeps it in step with its
 * StepModel. OnCreateView inflates the layout, then binds the model's State, Retry and Next values
 * to the panels and buttons that are shown. It also routes the two button clicks back to the
 * model's Retry and Next commands. Model must be assigned before OnCreateView runs, because the
 * binding list is built from it.
 */
using Android.App;
using Android.OS;
using static BrineNex.Mobile.WiFiConfiguration.Wizards.GatewayRegistrationStep;
using System;
using UtilsLite.Droid;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;
using UtilsLite.Interfaces;
using Android.Support.V4.App;
using UtilsLite.Focus;
using QuanoLin.Mobile.Infrastructure;
using Android.Views;
using Android.Media;
using Android.Net.Wifi;
using Android.Content;
using Android.Text.Method;
using Android.Widget;

namespace QuanoLin.Mobile.NewWiFiConfiguration
{
	public class GatewayRegistrationStepFragment : WizStepFragmentBase, IWizStepFragment<StepModel>, IUIBindingListHolder
	{
		View m_rootView;

		UIBindingList<StepModel> m_bindingList;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			m_rootView = inflater.Inflate(Resource.Layout.FragmentGatewayRegistrationStep, container, false);

			m_bindingList = VwModelHelper.BindingList(Model, this);

			// At most one of the three panels is visible for a given state. For Success, only the
			// success panel shows and the other two are Gone. A State value other than
			// Registration, Success or Fail hides all three.
			m_bindingList.Binding(x => x.State).ToUIElement((state) =>
			{
				gwRegistrationLayout.Visibility = state == StepModel.eState.Registration ? ViewStates.Visible : ViewStates.Gone;
				gwRegistrationSuccessLayout.Visibility = state == StepModel.eState.Success ? ViewStates.Visible : ViewStates.Gone;
				gwRegistrationFailLayout.Visibility = state == StepModel.eState.Fail ? ViewStates.Visible : ViewStates.Gone;
			}).Add();

			m_bindingList.Binding(x => x.Retry).ToUIElement((enabled) =>
			{ ViewHelper.VisibleOrGone(btnRetry, enabled); }).Add();

			m_bindingList.Binding(x => x.Next).ToUIElement((enabled) =>
			{ ViewHelper.VisibleOrGone(btnNext, enabled); }).Add();

			btnNext.Click += _Handle_Next_Click;
			btnRetry.Click += _Handle_Retry_Click;

			return m_rootView;
		}

		/// <summary>
		/// The click handlers read Model at the moment of the click, so they act on whatever model
		/// is assigned then.
		/// </summary>
		private void _Handle_Retry_Click(object sender, EventArgs e)
		{
			Model.Retry.Execute();
		}

		private void _Handle_Next_Click(object sender, EventArgs e)
		{
			Model.Next.Execute();
		}

		public IUIBindingList UIBindingList
		{
			get { return m_bindingList; }
		}

		public StepModel Model { get; set; }

		public override bool IsProductRegistrationStep
		{
			get { return true; }
		}

		/// <summary>
		/// Each view property runs FindViewById on every read. Reading one before OnCreateView has
		/// set m_rootView throws a NullReferenceException.
		/// </summary>
		public LinearLayout gwRegistrationLayout
		{ get { return m_rootView.FindViewById<LinearLayout>(Resource.Id.gwRegistrationLayout); } }

		public LinearLayout gwRegistrationSuccessLayout
		{ get { return m_rootView.FindViewById<LinearLayout>(Resource.Id.gwRegistrationSuccessLayout); } }

		public LinearLayout gwRegistrationFailLayout
		{ get { return m_rootView.FindViewById<LinearLayout>(Resource.Id.gwRegistrationFailLayout); } }

		Button btnNext
		{ get { return m_rootView.FindViewById<Button>(Resource.Id.btnNext); } }

		Button btnRetry
		{ get { return m_rootView.FindViewById<Button>(Resource.Id.btnRetry); } }
	}

}
