/*
 * Shows the wizard step that waits to detect the device's Wi-Fi access point. OnCreateView
 * inflates the layout and shows a settings icon according to whether the user is signed in. It
 * binds the model's Timeout and SkipWiFiConfig values to the waiting views, the not-found views
 * and the skip link. It then fills in the link text and applies fonts to the whole view tree,
 * after Model has been set.
 */
using Android.App;
using Android.OS;
using static BrineNex.Mobile.WiFiConfiguration.Wizards.SearchWiFiAccessPointStep;
using System;
using System.Text;
using UtilsLite.Droid;
using UtilsLite.Extensions;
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
	public class SearchWiFiAccessPointStepFragment : WizStepFragmentBase, IWizStepFragment<StepModel>, IUIBindingListHolder
	{
		View m_rootView;

		UIBindingList<StepModel> m_bindingList;

		public TextView linkSkipWiFiConfig
		{ get { return m_rootView.FindViewById<TextView>(Resource.Id.linkSkipWiFiConfig); } }

		public TextView lblWaitingToDetectTheDevice
		{ get { return m_rootView.FindViewById<TextView>(Resource.Id.lblWaitingToDetectTheDevice); } }

		public TextView lblAccessPointNotFound 
		{ get { return m_rootView.FindViewById<TextView>(Resource.Id.lblAccessPointNotFound); } }

		public ProgressBar progressBar1 
		{ get { return m_rootView.FindViewById<ProgressBar>(Resource.Id.progressBar1); } }

		public ImageView settings
		{ get { return m_rootView.FindViewById<ImageView>(Resource.Id.settings); } }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			m_rootView = inflater.Inflate(Resource.Layout.FragmentSearchForWiFiAccessPointStep, container, false);

			// Authentication is read only once, here, so signing in or out later leaves the icon
			// unchanged until the view is created again.
			ViewHelper.Visible(settings, AppState.AuthToken.Authenticated);
			settings.Click += _Handle_Settings_Click;

			m_bindingList = VwModelHelper.BindingList(Model, this);

			// When Timeout is true, the progress bar and the waiting label are hidden and the
			// not-found label is shown. When Timeout is false, all three are reversed.
			m_bindingList.Binding(x => x.Timeout).ToUIElement((timeout) =>
			{
				ViewHelper.VisibleOrGone(progressBar1, !timeout);
				ViewHelper.VisibleOrGone(lblWaitingToDetectTheDevice, !timeout);
				ViewHelper.VisibleOrGone(lblAccessPointNotFound, timeout);
			}).Add();


			m_bindingList.Binding(x => x.SkipWiFiConfig).ToUIElement((enabled) =>
			{ ViewHelper.Visible(linkSkipWiFiConfig, enabled); }).Add();
			{
				string format = Resources.GetString(Resource.String.skiplink);
				linkSkipWiFiConfig.TextFormatted = Android.Text.Html.FromHtml(format.FormatMe(QuanoLin.Mobile.Infrastructure.MyLink.WiFiCfg.SkipWiFiConfig));
				linkSkipWiFiConfig.MovementMethod = LinkMovementMethod.Instance;
			}

			FontManager.SetTypefaceRecursive(m_rootView);
			return m_rootView;
		}

		private void _Handle_Settings_Click(object sender, EventArgs e)
		{
			Activity.StartActivity(typeof(SettingsActivity));
		}

		public StepModel Model { get; set; }

		public IUIBindingList UIBindingList
		{
			get { return m_bindingList; }
		}
	}
}
