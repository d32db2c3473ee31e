/*
 * Turns five text views of an energy-tips layout into tappable links. A static table maps each
 * eMyLinkType to a web address, and CreateMelsavikLink pairs each type with one view id. For each
 * pair, _CreateLinks merges the view's current text with that address through FormatMe, renders
 * the result as HTML and enables link clicks.
 */
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Infrastructure
{
	public static class EnergyTipsHelper
	{
		public enum eMyLinkType
		{
			Register,
			ContactUs,
			KnowApplication,
			TutorialVideo,
			ProductVideo
		}

		/// <summary>
		/// Filled once in the static constructor with one address per eMyLinkType value, so the
		/// indexer in _CreateLinks finds a key for every member of the enum.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<EnergyTipsHelper.eMyLinkType, string> m_melsavikLinks;

		static EnergyTipsHelper()
		{
			m_melsavikLinks = new System.Collections.Generic.Dictionary<EnergyTipsHelper.eMyLinkType, string>(5);
			m_melsavikLinks.Add(EnergyTipsHelper.eMyLinkType.Register, "https://service.example/Customer");
			m_melsavikLinks.Add(EnergyTipsHelper.eMyLinkType.ContactUs, "https://www.heaters.example/contact-us");
			m_melsavikLinks.Add(EnergyTipsHelper.eMyLinkType.KnowApplication, "https://www.heaters.example/heaters-net");
			m_melsavikLinks.Add(EnergyTipsHelper.eMyLinkType.TutorialVideo, "https://www.youtube.com/watch?v=-onx-bIMhFM");
			m_melsavikLinks.Add(EnergyTipsHelper.eMyLinkType.ProductVideo, "https://www.youtube.com/watch?v=Hwu15CWkY9k&t=11s");
		}

		/// <summary>
		/// The view passed in must contain all five ids, because a missing one makes FindViewById
		/// return null and the following text read fail.
		/// </summary>
		public static void CreateMelsavikLink(View view)
		{
			_CreateLinks(view, EnergyTipsHelper.eMyLinkType.Register, Resource.Id.textEnergyTipText);
			_CreateLinks(view, EnergyTipsHelper.eMyLinkType.ContactUs, Resource.Id.textEnergyTipLink);
			_CreateLinks(view, EnergyTipsHelper.eMyLinkType.KnowApplication, Resource.Id.textEnergyTipText2);
			_CreateLinks(view, EnergyTipsHelper.eMyLinkType.TutorialVideo, Resource.Id.textEnergyTipLink1);
			_CreateLinks(view, EnergyTipsHelper.eMyLinkType.ProductVideo, Resource.Id.textEnergyTipLink2);
		}

		private static void _CreateLinks(View view, EnergyTipsHelper.eMyLinkType linkType, int resource)
		{
			TextView textView = view.FindViewById<TextView>(resource);
			string text = textView.Text;
			textView.TextFormatted = Html.FromHtml(text.FormatMe(m_melsavikLinks[linkType]));
			// Without LinkMovementMethod the anchors are drawn but tapping them does nothing.
			textView.MovementMethod = LinkMovementMethod.Instance;
		}
	}
}
