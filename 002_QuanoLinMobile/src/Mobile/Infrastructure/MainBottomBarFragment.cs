using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using UtilsLite.Extensions;
using UtilsLite.Droid;
using UtilsLite.Diagnostics;
using Android.Support.V4.App;

namespace QuanoLin.Mobile.Infrastructure
{
	/// <summary>
	/// Main Bottom Bar Fragment
	/// </summary>
	public class MainBottomBarFragment : FragmentBase
	{
		/// <summary>
		/// The Page Indicator Fragment
		/// </summary>
		private PageIndicatorFragment m_pageIndicator;

		/// <summary>
		/// Refresh icon
		/// </summary>
		private ImageView m_refreshIcon;

		/// <summary>
		/// Settings
		/// </summary>
		private ImageView m_settingsIcon;

		/// <summary>
		/// Context Text
		/// </summary>
		private TextView m_txtContext;

		/// <summary>
		/// Error
		/// </summary>
		private ImageView m_errorIcon;

		/// <summary>
		/// Info Icon
		/// </summary>
		private ImageView m_infoIcon;

		/// <summary>
		/// Called when it's time to create the screen.
		/// </summary>
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.MainBottomBar, container, false);

			// Load Page indicator
			FragmentTransaction xact = SupportFragmentManager.BeginTransaction();
			m_pageIndicator = new PageIndicatorFragment();
			xact.Add(Resource.Id.MBB_PageIndicatorContainer, m_pageIndicator, "pageIndicator");

			xact.Commit();

			// Load refresh icon
			m_refreshIcon = view.FindViewById<ImageView> (Resource.Id.MBB_RefreshIcon);
			m_refreshIcon.Click += _Handle_RefreshIcon_Click;

			// Load settings icon
			m_settingsIcon = view.FindViewById<ImageView>(Resource.Id.MBB_SettingsIcon);
			m_settingsIcon.Click += _Handle_SettingsIcon_Click;

			// Load Info Icon
			m_infoIcon = view.FindViewById<ImageView>(Resource.Id.MBB_InformationIcon);
			m_infoIcon.Click += _Handle_InfoIcon_Click;

			// Error Icon
			m_errorIcon = view.FindViewById<ImageView>(Resource.Id.MBB_ErrorIcon);
			m_errorIcon.Click += _Handle_ErrorIcon_Click;

			// Context Text
			m_txtContext = view.FindViewById<TextView>(Resource.Id.MBB_Context);
			m_txtContext.Text = string.Empty;

			return view;
		}

		/// <summary>
		/// Gets the page indicator
		/// </summary>
		public IPageIndicator PageIndicator {
			get { return m_pageIndicator; }
		}

		/// <summary>
		/// Gets the refresh icon
		/// </summary>
		public ImageView RefreshIcon {
			get { return m_refreshIcon; }
		}

		/// <summary>
		/// Gets the Settings Icon
		/// </summary>
		public ImageView SettingsIcon {
			get { return m_settingsIcon; }
		}

		/// <summary>
		/// Gets the Error Icon
		/// </summary>
		public ImageView ErrorIcon {
			get { return m_errorIcon; }
		}

		/// <summary>
		/// Gets or sets the context text
		/// </summary>
		public string ContextText {
			get {
				return m_txtContext != null ? m_txtContext.Text : string.Empty;
			}
			set {
				if (m_txtContext != null)
					m_txtContext.Text = value ?? string.Empty;
			}
		}

		/// <summary>
		/// Show Or Hide RefreshIcon
		/// </summary>
		/// <param name="show">Show if true, else hide</param>
		public void ShowOrHideRefreshIcon(bool show) {
			if (!show) {
				m_refreshIcon.ClearAnimation ();
			}

			m_refreshIcon.Visible (show);
			m_refreshIcon.RequestLayout ();
		}

		/// <summary>
		/// Show Or Hide InfoIcon
		/// </summary>
		/// <param name="show">Show if true, else hide</param>
		public void ShowOrHideInfoIcon (bool show) {
			m_infoIcon.VisibleOrGone (show);
			m_infoIcon.RequestLayout ();
		}

		/// <summary>
		/// Handle the info icon click
		/// </summary>
		private void _Handle_InfoIcon_Click(object sender, EventArgs e) {
			InfoClick?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>
		/// Handle the settings icon click
		/// </summary>
		private void _Handle_SettingsIcon_Click(object sender, EventArgs e) {
			SettingsClick?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>
		/// Handle the error
		/// </summary>
		private void _Handle_ErrorIcon_Click(object sender, EventArgs e) {
			ErrorClick?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>
		/// Handle the refresh icon clicked
		/// </summary>
		private void _Handle_RefreshIcon_Click(object sender, EventArgs e) {
			RefreshClick?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>
		/// Refresh Button clicked event
		/// </summary>
		public event EventHandler RefreshClick;

		/// <summary>
		/// Settings click event
		/// </summary>
		public event EventHandler SettingsClick;

		/// <summary>
		/// Error icon click event
		/// </summary>
		public event EventHandler ErrorClick;

		/// <summary>
		/// Info Icon click event
		/// </summary>
		public event EventHandler InfoClick;
	}
}
