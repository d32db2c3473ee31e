/*
 * Shows the not-in-list step of the Wi-Fi setup wizard as a fixed layout. OnCreateView inflates
 * the layout and builds a binding list from Model, which UIBindingList exposes, but it binds no
 * values to views. Model should therefore be set before the view is created.
 */
using Android.App;
using Android.OS;
using static BrineNex.Mobile.WiFiConfiguration.Wizards.NotInListStep;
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
	public class NotInListStepFragment : WizStepFragmentBase, IWizStepFragment<StepModel>, IUIBindingListHolder
	{
		View m_rootView;

		UIBindingList<StepModel> m_bindingList;

		/// <summary>
		/// Returns null until OnCreateView has run.
		/// </summary>
		public IUIBindingList UIBindingList
		{
			get { return m_bindingList; }
		}

		public StepModel Model { get; set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			m_rootView = inflater.Inflate(Resource.Layout.FragmentNotInListStep, container, false);

			m_bindingList = VwModelHelper.BindingList(Model, this);
			
			return m_rootView;
		}
	}

}
